/*
 * Sets the point counts of two line renderers from the number of LevelButtons and the saved
 * lastLevel. For example, 20 buttons and lastLevel 5 give 5 unlocked points and 16 locked points.
 */
using UnityEngine;

public class LevelMenuLines : MonoBehaviour
{
    public LineRenderer lockedLevelLines;

    public LineRenderer unlockedLevelLines;

    void Awake()
    {
        UpdateLines();
    }

    public void UpdateLines()
    {
        var levelButtons = FindObjectsOfType<LevelButton>();

        int totalCount = levelButtons.Length;

        int unlockedCount = DataManager.Data.lastLevel; 

        int lockedCount = totalCount - unlockedCount;

        unlockedLevelLines.positionCount = Mathf.Min(unlockedCount, totalCount);
        lockedLevelLines.positionCount = (lockedCount + 1);
    }
}
