/*
 * Pulses uniform x/y scale between the starting x scale and scale, taking time seconds each way,
 * on fixed updates; z is held at 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScaleMovement : MonoBehaviour
{
    public float scale = 1f;
    public float time = 0.5f;

    // Use this for initialization
    IEnumerator Start()
    {
        var wait = new WaitForFixedUpdate();

        // Only x is read, so a non-uniform starting scale becomes uniform on the first step.
        float startScale = transform.localScale.x;
        float destination = scale;

        float timer = 0;

        bool reverse = false;
        while (this.enabled)
        {

            var t = timer / time;

            if (reverse)
            {
                var scale = Mathf.Lerp(destination, startScale, t);

                transform.localScale = new Vector3(scale, scale, 1f);
            }
            else
            {
                var scale = Mathf.Lerp(startScale, destination, t);
                transform.localScale = new Vector3(scale, scale, 1f);
            }

            timer += Time.fixedDeltaTime;

            if (timer > time)
            {
                reverse = !reverse;
                timer = 0;
            }

            yield return wait;
        }
    }
}
