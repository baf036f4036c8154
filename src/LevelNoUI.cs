/*
 * Shows the current level as "#" followed by the number in a UI Text, set once on Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalsaro;

public class LevelNoUI : MonoBehaviour {
    Text text;

	// Use this for initialization
	void Awake () {
        text = GetComponent<Text>();
        text.text = "#" + CustomSceneManager.Instance.CurrentLevel;
    }
	
	void Update () {
		
	}
}
