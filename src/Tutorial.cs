/*
 * Removes a tutorial hint after all fires are gone: waits until FireManager counts zero fires,
 * shrinks the finger and text over half a second, then destroys this object.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Tutorial : MonoBehaviour
{
    //==========VARIABLES==========
    #region VARIABLES
    public GameObject finger;
    public GameObject text;
    #endregion

    //==========FUNCTIONS==========
    #region FUNCTIONS
	#region UNITY
	private IEnumerator Start ()
    {
        // Waits one frame before the first check, so the fire count is read only after that frame.
        yield return null;
        while (FireManager.Instance.numberOfFires != 0)
            yield return null;

        finger.transform.DOScale(Vector3.zero,0.5f);
        text.transform.DOScale(Vector3.zero, 0.5f).OnComplete(() => Destroy(gameObject));
    }
	#endregion
	#endregion
}
