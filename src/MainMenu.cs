/*
 * Main menu start-up: loads save data, sets up analytics, and hides the first tutorial unless this
 * is the first open. When any shape is cleared, it waits for explosions to end and then goes to
 * the first level on first launch, or to the level menu otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Jalsaro;

public class MainMenu : MonoBehaviour
{
    public GameObject firstTutorial;

    void Awake()
    {
        // Loading must come first, because analytics user properties and the firstOpen check below
        // read this data.
        DataManager.Load();
        AnalyticsManager.Setup();
        AnalyticsManager.UpdateUserProperties();
        AnalyticsManager.SendMainMenu();
        
        if (!DataManager.Data.firstOpen)
        {
            firstTutorial.SetActive(false);
        }

    }

    private void Start()
    {
        StartCoroutine(DevWindow.CheckDevMode());
    }


    void OnEnable()
    {
        CustomEvent<ShapeBehaviour.EventClear, ShapeBehaviour>.Register(OnShapeCleared);
    }

    void OnDisable()
    {
        CustomEvent<ShapeBehaviour.EventClear, ShapeBehaviour>.Unregister(OnShapeCleared);
    }

    private void OnShapeCleared(ShapeBehaviour shape)
    {
        StartCoroutine(Play());
    }

    IEnumerator Play()
    {
        while (Explotion.NumberOfExplotion != 0)
            yield return null;

        if (DataManager.Data.firstOpen)
        {
            // Cleared in memory here; this method does not call Save.
            DataManager.Data.firstOpen = false;
            CustomSceneManager.Instance.MainMenuToFirstLevel();
        }
        else
        {
            CustomSceneManager.Instance.MainMenuToLevelMenu();
        }
    }

}
