/*
 * Shows a level number on the level menu, starting with the last played level and switching to the
 * level picked through EventLevelSelect. It is placed at the camera's height.
 */
using TMPro;
using UnityEngine;
using Jalsaro;

public class LevelMenuLevelNo : MonoBehaviour
{
    TextMeshPro textMesh;
    public Camera camera;

    // Use this for initialization
    void Start()
    {


       
        transform.SetY(camera.transform.position.y);

        textMesh = GetComponent<TextMeshPro>();
        textMesh.text = string.Empty + DataManager.Data.lastPlayedLevel;


        // Placed one camera width along x from the origin.
        textMesh.transform.SetX(SlideCamera.Instance.CameraWidth);


    }

    void OnEnable()
    {
        LevelButton.EventLevelSelect.Register(OnLevelSelected);
    }
    void OnDisable()
    {
        LevelButton.EventLevelSelect.Unregister(OnLevelSelected);
    }

    private void OnLevelSelected(int levelNo)
    {
        textMesh.text = string.Empty + levelNo;
        transform.SetY(camera.transform.position.y);

    }
}
