/*
 * Moves the game between the main menu, the level menu and numbered level scenes. Each public
 * method only starts a coroutine. Most coroutines slide the camera out, load the scene
 * asynchronously and then slide it back in. Level loads and level menu loads also send an
 * analytics event first. Level scenes are named by their number, so CurrentLevel parses the active
 * scene name, and Escape steps back one screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Jalsaro;

[UnitySingleton(UnitySingletonAttribute.Type.CreateOnNewGameObject)]
public class CustomSceneManager : UnitySingleton<CustomSceneManager>
{
    public const string SceneMainMenu = "MainMenu";
    public const string SceneLevelMenu = "LevelMenu";

    public void RestartLevel()
    {
        StartCoroutine(CRestartLevel());
    }

    IEnumerator CRestartLevel()
    {
        yield return SlideCamera.Instance.SlideToDown();
        int levelNo = CurrentLevel;
        // CurrentLevel is -1 outside a numbered scene, so the active scene is reloaded at once and
        // no slide-in follows.
        if (levelNo == -1)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        {
            yield return LoadLevel(CurrentLevel);
            yield return SlideCamera.Instance.SlideFromUp();
        }
    }

    public void NextLevel()
    {
        StartCoroutine(CNextLevel());
    }

    IEnumerator CNextLevel()
    {
        // The next level is unlocked and saved before the branch. Past NumberOfLevels (finishing
        // 201 gives 202), the game returns to the level menu instead.
        var nextLevel = CurrentLevel + 1;
        DataManager.Data.UnlockLevel(nextLevel);
        DataManager.Save();

        if (nextLevel > PlayerData.NumberOfLevels)
        {
            yield return CGameToLevelMenu();
        }
        else
        {
            yield return SlideCamera.Instance.SlideToRight();
            yield return LoadLevel(nextLevel);
            yield return SlideCamera.Instance.SlideFromLeft();
        }
    }

    public void LevelMenuToGame(int levelNo)
    {
        StartCoroutine(CLevelMenuToGame(levelNo));
    }

    IEnumerator CLevelMenuToGame(int levelNo)
    {
        yield return SlideCamera.Instance.SlideToRight();
        yield return LoadLevel(levelNo);
        yield return SlideCamera.Instance.SlideFromLeft();
    }

    IEnumerator LoadLevel(int levelNo)
    {
        AnalyticsManager.SendLevelStart(levelNo);
        // The scene name is the bare number, so level 7 loads the scene "7".
        var levelName = ""+levelNo;
        var ao = SceneManager.LoadSceneAsync(levelName);
        yield return ao;
    }

    IEnumerator LoadLevelMenu()
    {
        AnalyticsManager.SendLevelMenu();
        var ao = SceneManager.LoadSceneAsync(SceneLevelMenu);
        yield return ao;
    }

    IEnumerator LoadMainMenu()
    {
        var ao = SceneManager.LoadSceneAsync(SceneMainMenu);
        yield return ao;
    }

    public void MainMenuToLevelMenu()
    {
        StartCoroutine(CMainMenuToLevelMenu());
    }

    IEnumerator CMainMenuToLevelMenu()
    {
        // There is no slide-out here: the level menu loads first and then slides in from the left.
        yield return LoadLevelMenu();
        yield return SlideCamera.Instance.SlideFromLeft();
    }

    public void GameToLevelMenu()
    {
        StartCoroutine(CGameToLevelMenu());
    }

    IEnumerator CGameToLevelMenu()
    {
        yield return SlideCamera.Instance.SlideToLeft();
        yield return LoadLevelMenu();
        yield return SlideCamera.Instance.SlideFromRight();
    }

    public void LevelMenuToMainMenu()
    {
        StartCoroutine(CLevelMenuToMainMenu());
    }

    IEnumerator CLevelMenuToMainMenu()
    {
        yield return SlideCamera.Instance.SlideToLeft();
        yield return LoadMainMenu();
        yield return SlideCamera.Instance.SlideFromRight();
    }

    public void MainMenuToFirstLevel()
    {
        StartCoroutine(CMainMenuToFirstLevel());
    }

    IEnumerator CMainMenuToFirstLevel()
    {
        yield return LoadLevel(1);
        // The first level slides in with an argument of 2f instead of the default.
        yield return SlideCamera.Instance.SlideFromLeft(2f);
    }

    public int CurrentLevel
    {
        get 
        {  
            // TryParse overwrites the 1 either way. A name such as "MainMenu" fails to parse and
            // gives -1 after the warning.
            int number = 1;
            if (int.TryParse(SceneManager.GetActiveScene().name, out number))
            {
                return number;
            }
            Debug.LogWarning("CurrentLevelCall from invalid scene");
            return -1;
        }
    }

    private void Update() {
        // The level menu goes to the main menu, the main menu quits, and any other scene (a level)
        // goes to the level menu.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            var activeScene = SceneManager.GetActiveScene().name;
            if (activeScene == SceneLevelMenu) {
                LevelMenuToMainMenu();
            } else if (activeScene == SceneMainMenu) {
                Application.Quit();
            } else {
                GameToLevelMenu();
            }
        }
    }
}
