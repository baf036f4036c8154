/*
 * Moves the object back and forth between its start position and a point distance units away,
 * taking time seconds each way. It steps on fixed updates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PingPongMovement : MonoBehaviour
{
    public float distance = 0;
    public float angle = 0;

    public float time = 0.5f;

    // Use this for initialization
    IEnumerator Start()
    {
        var wait = new WaitForFixedUpdate();

        Vector2 startPos = transform.position;
        Vector2 destination = GetDestination();

        float timer = 0;

        bool reverse = false;
        // The loop ends once the component is disabled; Start does not run again, so re-enabling
        // does not resume movement.
        while (this.enabled)
        {

            // timer never exceeds time when it is used here, so t stays between 0 and 1.
            var t = timer / time;

            if (reverse)
                transform.position = Vector2.Lerp(destination, startPos, t);
            else
                transform.position = Vector2.Lerp(startPos, destination, t);


            timer += Time.fixedDeltaTime;

            // Each leg ends after time seconds; the direction flips and timer restarts from 0.
            if (timer > time)
            {
                reverse = !reverse;
                timer = 0;
            }

            yield return wait;
        }
    }

    Vector2 GetDestination()
    {
        // The rotation is counterclockwise about Z starting from up, so angle 0 points up and
        // angle 90 points left.
        var rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        var dir = (Vector2)(rotation * Vector3.up).normalized;

        return (Vector2)transform.position + dir.normalized * distance;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        Gizmos.DrawLine(transform.position, GetDestination());

    }
}
