/*
 * Shows one hint area as a particle effect. Setup places the object at the hint's center, sizes
 * the particle shape to the hint's size and keeps the particles hidden. While enabled, the hint
 * listens for EventShow, and firing that event turns the particles on. When a reference shape is
 * given, a coroutine keeps the hint at the center, taken as a point local to that shape.
 */
using Jalsaro;
using System.Collections;
using UnityEngine;

public class Hint : MonoBehaviour
{
    private ParticleSystem particleSystem;

    public void Setup(HintManager.HintData data, GameObject referenceShape = null)
    {
        transform.position = new Vector3(data.center.x, data.center.y, transform.position.z);
        particleSystem = GetComponentInChildren<ParticleSystem>();
        particleSystem.gameObject.SetActive(false);
        var particleSystemShape = particleSystem.shape;
        particleSystemShape.scale = new Vector3(data.size.x, data.size.y, 1f);
        if (referenceShape != null)
        {
            // The first step of the coroutine runs inside StartCoroutine, so the followed position
            // is applied before Setup returns.
            StartCoroutine(Follow(referenceShape, data.center));
        }
    }

    public IEnumerator Follow(GameObject referenceShape, Vector2 localCenter)
    {
        // Stops once the component is disabled or destroyed, since Unity's null check is true for
        // a destroyed component.
        while (this != null && enabled)
        {
            transform.position = referenceShape.transform.TransformPoint(localCenter);
            yield return null;
        }
    }

    public void Show()
    {
        particleSystem.gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        EventShow.Register(Show);
    }

    private void OnDisable()
    {
        EventShow.Unregister(Show);
    }

    public class EventShow : CustomEvent<EventShow> {}
}
