/*
 * Level-select button, tinted active or locked by comparing its levelNo with the saved lastLevel.
 * A tap, not a camera drag, on an unlocked level fires EventLevelSelect and loads that level. The
 * static loading flag blocks a second load.
 */
using UnityEngine;
using TMPro;
using Jalsaro;

public class LevelButton : MonoBehaviour
{
    public class EventLevelSelect : CustomEvent<EventLevelSelect,int>
    {
       
    }

    public int levelNo;
    public static bool loading = false;
    public Material activeMaterial;
    public Material deactiveMaterial;

    public SpriteRenderer spriteRenderer;
    public TextMeshPro textMeshPro;
    


    void Awake()
    {
        // Every button resets the shared flag on Awake, so a freshly loaded menu scene accepts
        // taps again.
        loading = false;

        // Levels above lastLevel are locked. For example, with lastLevel 4, buttons 1 to 4 are
        // active and button 5 is locked.
        if (DataManager.Data.lastLevel < levelNo)
        {
            spriteRenderer.material = deactiveMaterial;
            textMeshPro.color = deactiveMaterial.color;
        }
        else
        {
            spriteRenderer.material = activeMaterial;
            textMeshPro.color = activeMaterial.color;
        }

    }

    private void OnMouseUp()
    {
        // A release after a drag longer than 0.2 s, farther than 0.5 units or faster than speed 3
        // counts as a scroll and is ignored.
        if(ScrollCamera.Instance.dragDuration > 0.2f || ScrollCamera.Instance.dragDistance > 0.5f || ScrollCamera.Instance.dragSpeed > 3f)
        {
            return;
        }

        if(DataManager.Data.lastLevel < levelNo)
        {
            return;
        }

        if (!loading)
        {
            LevelButton.EventLevelSelect.Fire(levelNo);
            LoadLevel();
            
        }
    }

    void LoadLevel()
    {
        loading = true;

        CustomSceneManager.Instance.LevelMenuToGame(levelNo);
    }

}
