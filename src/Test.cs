/*
 * Debug helper that, while Space is held, drifts every point of the attached shape's path along
 * its own fixed direction at one unit per second.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    //==========VARIABLES==========
    #region VARIABLES
    private ShapeBehaviour shape;
    #endregion

    //==========FUNCTIONS==========
    #region FUNCTIONS

    #region UNITY
    private void Awake()
    {
        shape = GetComponent<ShapeBehaviour>();
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            int i = 0;
            foreach (Point p in shape.path.points)
            {
                ++i;
                // Point i moves along the unit vector (sin i, cos i), e.g. the first point heads
                // toward (0.84, 0.54).
                p.Pos = p.Pos + new Vector2(Mathf.Sin(i),Mathf.Cos(i))*Time.deltaTime;
            }
        }
    }
    #endregion

    #endregion
}
