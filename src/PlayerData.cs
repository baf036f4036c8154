/*
 * Serializable save state that DataManager writes as JSON: unlock progress, hint stock, settings
 * and the interstitial ad counters. IsWinInterTime and IsGameOverInterTime count down only after
 * level 5 and while ads are not removed. When a counter reaches zero, it is refilled and the
 * method returns true.
 */
using UnityEngine;
using Jalsaro;
using System.Collections.Generic;

[System.Serializable]
public class PlayerData 
{
	public bool adsRemoved = false;
    public bool devMode = false;


    public const int GameOverInter = 2;
    public const int WinInter = 2;
    public const int InitHintNumber = 2;
    public const int LastAdFreeLevel = 5;


    public int gameOverAdCounter = GameOverInter;
    public int winAdCounter = WinInter;

	public string languageCode = "en";
	public int lastLevel = 1;
	public int lastPlayedLevel = 1;
	public int numberOfHints = InitHintNumber;
	public List<int> hintUnlockedLevels = new List<int>();

	public const int NumberOfLevels = 201;

	public bool firstOpen = true;
	public bool soundOn = true;
	public bool musicOn = true;

	public void AddHint(int number) {
		numberOfHints += number;
	}

	public void UseHint() {
		if (numberOfHints <= 0) {
			Debug.LogError("User does not have any hints left!");
		}
		numberOfHints--;
	}

	public void UnlockHint(int level) {
		// Duplicates are kept, since WasHintUnlocked only checks membership.
		hintUnlockedLevels.Add(level);
	}

	public void UnlockLevel(int level) {
		lastLevel = Mathf.Max(lastLevel, level);
	}

	public bool WasHintUnlocked(int level) {
		return hintUnlockedLevels.Contains(level);
	}

    public bool IsWinInterTime() {
        if (adsRemoved || CustomSceneManager.Instance.CurrentLevel <= LastAdFreeLevel) {
            return false;
        }
        // With WinInter 2, every second eligible call returns true: 2→1 returns false, then 1→0
        // returns true and resets the counter to 2.
        winAdCounter--;
        if (winAdCounter <= 0) {
            winAdCounter = WinInter;
            return true;
        }
        return false;
    }

    public bool IsGameOverInterTime() {
        if (adsRemoved || CustomSceneManager.Instance.CurrentLevel <= LastAdFreeLevel) {
            return false;
        }
        gameOverAdCounter--;
        if (gameOverAdCounter <= 0) {
            gameOverAdCounter = GameOverInter;
            return true;
        }
        return false;
    }
}
