/*
 * Pressing G gives each curve key a random value from 0 to 0.5. Each key keeps the time and
 * tangents saved on wake.
 */
using UnityEngine;

public class PathTest : MonoBehaviour {

    public AnimationCurve curve;
    private Keyframe[] originalKeys;

    private void Awake() {
        originalKeys = curve.keys;
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.G))
            UpdateCurve();
    }

    private void UpdateCurve() {
        for (int i = 0; i < originalKeys.Length; i++){
            Keyframe key = originalKeys[i];
            key.value = Random.Range(0f, 0.5f);
            curve.MoveKey(i, key);
        }
    }
}
