/*
 * Labels the current and next level numbers and places them one camera width left and right of the
 * center. For example, level 7 shows 7 at -width and 8 at +width.
 */
using Jalsaro;
using TMPro;
using UnityEngine;

public class LevelNoGame : MonoBehaviour
{
    public TextMeshPro currentLevelNo;
    public TextMeshPro nextLevelNo;

    // Use this for initialization
    void Awake()
    {


        currentLevelNo.text = string.Empty + CustomSceneManager.Instance.CurrentLevel;
        nextLevelNo.text = string.Empty + (CustomSceneManager.Instance.CurrentLevel + 1);


        var cw = SlideCamera.Instance.CameraWidth;


        currentLevelNo.transform.SetX(-cw);
        nextLevelNo.transform.SetX(cw);
       
    }

   
}
