/*
 * Drives a two-finger tutorial hint from fire-start events. Start hides one of the two fingers at
 * random, and the handler is registered only while the object is enabled. The first fire shrinks
 * the finger nearest to it and grows the other, pointing to the second spot, and every later fire
 * shrinks both fingers and the text.
 */
using UnityEngine;
using DG.Tweening;

public class Tutorial2 : MonoBehaviour
{
    //==========VARIABLES==========
    #region VARIABLES
    public GameObject finger1;
    public GameObject finger2;
    public GameObject text;

    private bool first = true;
    #endregion

    //==========FUNCTIONS==========
    #region FUNCTIONS

    #region UNITY
    private void Start()
    {
        if (Random.value < 0.5f)
        {
            finger1.transform.localScale = Vector3.zero;
        }
        else
        {
            finger2.transform.localScale = Vector3.zero;
        }
    }

    private void OnEnable()
    {
        FireManager.EventFireStarted.Register(OnFireStarted);
    }

    private void OnDisable()
    {
        FireManager.EventFireStarted.Unregister(OnFireStarted);
    }

    private void OnFireStarted(Vector2 firePos)
    {
        // Squared distances are enough to tell which finger is closer and avoid a square root; on
        // a tie finger2 is the one shrunk.
        float distance1 = (((Vector2)finger1.transform.position)-firePos).sqrMagnitude;
        float distance2 = (((Vector2)finger2.transform.position) - firePos).sqrMagnitude;
        if (!first)
        {

            // The object stays alive with everything scaled to zero, so further fires just rerun
            // these tweens.
            finger2.transform.DOScale(Vector3.zero, 0.5f);
            finger1.transform.DOScale(Vector3.zero, 0.5f);
            text.transform.DOScale(Vector3.zero, 0.5f);
        }
        else
        {
            first = false;
            if (distance1 < distance2)
            {
                finger1.transform.DOScale(Vector3.zero, 0.5f);
                finger2.transform.DOScale(Vector3.one, 0.5f);
            }
            else
            {
                finger2.transform.DOScale(Vector3.zero, 0.5f);
                finger1.transform.DOScale(Vector3.one, 0.5f);
            }
        }


    }
    #endregion

    #endregion
}
