/*
 * Shakes the hint button after four or more game overs on the same level while the player still
 * has hints. The counters are static, so they persist across reloads of a level. A new level
 * resets them, and a shake on wake also resets the count.
 */
using DG.Tweening;
using Jalsaro;
using UnityEngine;

public class HintButtonShake : MonoBehaviour
{
    private static int lastLevel = -1;
    private static int gameOverCounter;
    
    private void Awake()
    {
        int currentLevel = UnitySingleton<CustomSceneManager>.Instance.CurrentLevel;
        if (lastLevel != currentLevel)
        {
            gameOverCounter = 0;
            lastLevel = currentLevel;
        }
        // After the 4th game over, the button shakes when it reappears and counting starts again
        // from 0.
        if (CheckShake())
            gameOverCounter = 0;
    }

    private void OnEnable()
    {
        Level.EventGameOver.Register(OnGameOver);
    }

    private void OnDisable()
    {
        Level.EventGameOver.Unregister(OnGameOver);
    }

    private void OnGameOver()
    {
        gameOverCounter++;
        // This path does not reset the count, so every game over from the 4th on shakes the
        // button.
        CheckShake();
    }

    private bool CheckShake()
    {
        bool check = gameOverCounter >= 4 &&  DataManager.Data.numberOfHints > 0;
        if (check)
        {
            ((RectTransform)transform).DOShakeAnchorPos(.15f, 10f, 10, 90, false, true);     
        }
        return check;
    }
}
