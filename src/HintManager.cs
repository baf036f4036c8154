/*
 * Creates a level's hint objects from inspector data and opens the hint menu from the hint button.
 * Each HintData gives a center and a size, and optionally a shape that the center is local to. If
 * the current level's hint was unlocked earlier, the hints are shown as soon as the level loads.
 */
using Jalsaro;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintManager : MonoBehaviour
{
    [System.Serializable]
    public class HintData
    {
        public Vector2 center;
        public Vector2 size;
        public GameObject referenceShape;
    }
    
    public HintData[] hintData;
    public GameObject hintPrefab;
    public GameObject hintMenuPrefab;
    public Button showHintButton;
    
    public List<Hint> hints = new List<Hint>();

    private void Awake()
    {
        SetupHints();
        showHintButton.onClick.AddListener(OnHintButtonPressed);
        
        // Runs after SetupHints, so the new hints have already registered for EventShow when it
        // fires.
        if (DataManager.Data.WasHintUnlocked(UnitySingleton<CustomSceneManager>.Instance.CurrentLevel))
            Hint.EventShow.Fire();
    }

    private void SetupHints()
    {
        GameObject hintParent = new GameObject("Hints");
        // The parent sits at the origin, so a hint without a reference shape ends up at its center
        // in world space.
        hintParent.transform.position = Vector3.zero;
        foreach (var data in hintData)
        {
            Hint hint = Instantiate(hintPrefab, hintParent.transform).GetComponent<Hint>();
            hint.Setup(data, data.referenceShape);
            hints.Add(hint);
        }
    }

    /// <summary>
    /// Draws each hint area as a yellow box in the editor, using the same center rule as Hint. The
    /// box size is not scaled by the reference shape.
    /// </summary>
    private void OnDrawGizmos()
    {
        foreach (var data in hintData)
        {
            Gizmos.color = Color.yellow;
            if (data.referenceShape == null)
            {
                Gizmos.DrawWireCube(new Vector3(data.center.x, data.center.y, 0f), data.size);
            }
            else
            {
                var referenceTransform = data.referenceShape.transform;

                Vector3 pos = referenceTransform.TransformPoint(data.center);
                pos.z = 0f;
                Gizmos.DrawWireCube(pos, data.size);
            }
        }
    }

    private void OnHintButtonPressed()
    {
        AnalyticsManager.SendShowHintClicked(UnitySingleton<CustomSceneManager>.Instance.CurrentLevel);
        // Spending or showing the hint is handled by the menu.
        Instantiate(hintMenuPrefab);
    }
}
