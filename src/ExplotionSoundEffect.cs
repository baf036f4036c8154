/*
 * Plays an explosion sound that survives scene loads and destroys itself after two seconds.
 */
using UnityEngine;

public class ExplotionSoundEffect : MonoBehaviour {

    static int explotionCounter = 0;

    public static void ResetExplotionCounter()
    {
        explotionCounter = 0;
    }

	void Awake() {
		DontDestroyOnLoad(gameObject);
		var source = GetComponent<AudioSource>();
		// Pitch rises by 0.1 for each sound since the last reset, capped at 2. The fourth sound
		// plays at 1.3.
		source.pitch = Mathf.Min(1.0f + explotionCounter * 0.1f, 2.0f);
		if (DataManager.Data.soundOn)
			source.Play();
		explotionCounter++;
		Destroy(gameObject, 2f);
	}
}
