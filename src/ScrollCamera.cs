/*
 * Level-menu camera scrolled vertically by dragging. On Awake it centers on the last played
 * level's button, clamped so the view stays inside the bounds. While dragging, the camera follows
 * the pointer's offset from where the drag began, and a smoothed dragSpeed is sampled. After
 * release, the camera coasts and slows down. dragDuration, dragDistance and dragSpeed are public
 * so LevelButton can tell a drag from a tap.
 */
using Jalsaro;
using UnityEngine;

[UnitySingleton(UnitySingletonAttribute.Type.ExistsInScene, true, "")]
public class ScrollCamera : UnitySingleton<ScrollCamera>
{
    
    public float upperYBound = 20f;
    public float lowerYBound = 0f ;
    private float dragStartY;
    private bool drag;
    private float cameraStartY = 0;
    private float dragSamplePosY = 0;


    public float dragDuration { get; private set; } = 0f;
    public float dragDistance { get; private set; } = 0f;
    public float dragSpeed { get; private set; } = 0f;
 

    private float cameraHalfHeight = 0;

    private float dragStopAcceleration = 20f;


    protected override void OnAwake()
    {
        // For an orthographic camera this is half the visible height in world units, which ClampY
        // uses.
        cameraHalfHeight = Camera.main.orthographicSize;

        var currentLevelObj = LevelMenuHelper.FindLevel(DataManager.Data.lastPlayedLevel);
        float currentLevelObjY = currentLevelObj.transform.position.y;

        currentLevelObjY = ClampY(currentLevelObjY);

        transform.SetY(currentLevelObjY);
       
    }
    void Update()
    {        

        if (Input.GetMouseButtonDown(0))
        {
            drag = true;
            dragStartY = GetMousePosInCameraSpace().y ;
            cameraStartY = transform.position.y;
            dragSpeed = 0f;
            dragDuration = 0f;
            dragSamplePosY = dragStartY;
           
        }

        if (Input.GetMouseButtonUp(0))
        {
            drag = false;
            // dragSpeed is kept on release, so the else branch below can coast.
            dragDuration = 0f;
            dragStartY = 0f;
        }

        if (drag)
        {
            dragDuration += Time.deltaTime;
        
            //camera position updated
            var mousePosInCamSpace = GetMousePosInCameraSpace();

            // The camera moves opposite to the pointer, so content follows the finger.
            var dy = mousePosInCamSpace.y - dragStartY ;
         
            dragDistance = Mathf.Abs(dy);
            var y = cameraStartY - dy;

            
            transform.SetY(ClampY(y));
         

            //dragspeed update

            var newPositionY = GetMousePosInCameraSpace().y;

            var positionDelta = newPositionY - dragSamplePosY;

            // For example, a delta of 0.05 with deltaTime 0.016 gives 100 × 0.05 / 1.016 ≈ 4.92.
            // The Lerp at 0.8 weights the new sample heavily.
            var sampleSpeed = 100f * positionDelta / (1f + Time.deltaTime);
            dragSpeed = Mathf.Lerp(dragSpeed, sampleSpeed, 0.8f);

            dragSamplePosY = newPositionY;
        }
        else
        {
            // Coasting moves the camera by -dragSpeed × deltaTime and shrinks the speed by 20 per
            // second. For example, speed 5 falls below 0.1 after about 0.25 s.
            if (Mathf.Abs(dragSpeed) > 0.1f)
            //inertial motion
            {
                var dsy = -dragSpeed * Time.deltaTime ;

                dragSpeed += - Mathf.Sign(dragSpeed) * dragStopAcceleration * Time.deltaTime;
                
               var newY = ClampY(transform.position.y + dsy);
               
                transform.SetY(newY);
            }

        }




    }

    public float ClampY(float y)
    {
        // Keeps the view inside the bounds. With bounds 0 and 20 and a half height of 5, camera y
        // stays between 5 and 15.
        return Mathf.Clamp(y, lowerYBound + cameraHalfHeight , upperYBound - cameraHalfHeight );

    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(new Vector3(0F,upperYBound), 0.2F);
        Gizmos.DrawSphere(new Vector3(0F, lowerYBound), 0.2F);

      
    }

    public static Vector2 GetMousePosInCameraSpace()
    {
        // Converts the pointer from screen to world coordinates, then into coordinates relative to
        // the main camera.
        var mousePos = Camera.main.worldToCameraMatrix.MultiplyPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        return mousePos;
    }

}
