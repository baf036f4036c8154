/*
 * A button that opens the pause menu from its prefab and reports the pause with the current level
 * to analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalsaro;

public class PauseButton : MonoBehaviour
{
    public GameObject pauseMenuPrefab;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnButtonClicked);
    }

    private void OnButtonClicked()
    {
        Instantiate(pauseMenuPrefab);
        AnalyticsManager.SendPause( UnitySingleton<CustomSceneManager>.Instance.CurrentLevel);
    }
}
