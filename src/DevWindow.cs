/*
 * A developer panel whose buttons change PlayerData flags, plus a coroutine that opens the panel
 * after a secret tap sequence. CheckDevMode watches taps on the left and right halves of the
 * screen. On a full match it sets devMode and instantiates the DevWindow resource.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DevWindow : MonoBehaviour {

    public Button toggleDevModeButton;
    public Button resetDataButton;
    public Button unlockAllHintsButton;
    public Button unlockAllLevelsButton;
    public Button removeAddButton;

    void Awake() {
        toggleDevModeButton.onClick.AddListener(ToggleDevMode);
        resetDataButton.onClick.AddListener(ResetData);
        unlockAllHintsButton.onClick.AddListener(UnlockAllHints);
        unlockAllLevelsButton.onClick.AddListener(UnlockAllLevels);
        removeAddButton.onClick.AddListener(RemoveAdd);
    }

    public static IEnumerator CheckDevMode() {
        // left, right, left, left, right
        int[] sequence = new int[] { 0, 1, 0, 0, 1 };
        int sequenceIdx = 0;
        // A wrong tap jumps the index to the end, so the loop exits and the whole sequence needs a
        // fresh coroutine. For example, left, right, right ends the check on the third tap.
        while (sequenceIdx < sequence.Length) {
            if (Input.GetMouseButtonDown(0)) {
                var x = Camera.main.ScreenToViewportPoint(Input.mousePosition).x;
                // A tap in the left half of the viewport counts as 0 and one in the right half as
                // 1.
                var val = x < 0.5f ? 0 : 1;
                if (val == sequence[sequenceIdx]) {
                    sequenceIdx++;
                    if (sequenceIdx == sequence.Length) {
                        DataManager.Data.devMode = true;
                        Instantiate(Resources.Load("DevWindow"));
                    }
                } else {
                    sequenceIdx = sequence.Length;
                }
            }
            yield return null;
        }
        yield return null;
    }

    void ResetData() {
        DataManager.Reset();
        DataManager.Save();
    }

    void ToggleDevMode() {
        DataManager.Data.devMode = !DataManager.Data.devMode;
        if (DataManager.Data.devMode)
        {
            toggleDevModeButton.GetComponent<Image>().color = Color.green;
        }
        else
        {
            toggleDevModeButton.GetComponent<Image>().color = Color.white;
        }
    }

    void UnlockAllLevels() {
        // UnlockLevel keeps the maximum, and 999 exceeds NumberOfLevels (201), so every level
        // counts as unlocked.
        DataManager.Data.UnlockLevel(999);
        DataManager.Save();
    }

    void UnlockAllHints() {
        for (int i = 0; i < 500; i++)
        {
            DataManager.Data.UnlockHint(i);
        }
        DataManager.Save();
    }

    void RemoveAdd()
    {
        DataManager.Data.adsRemoved = true;
    }
}
