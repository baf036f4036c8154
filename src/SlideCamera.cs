/*
 * Slides the camera by one full screen width or height with DOTween moves, wrapped as coroutines
 * that finish once the tween stops playing. The "To" methods tween the camera away from where it
 * stands, while the "From" methods first jump it off by a screen and then tween it back, so the
 * view glides in toward its starting spot. Every move lasts slideDuration seconds, and callers
 * should yield on one slide before starting the next so each begins from a settled position.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Jalsaro;

[UnitySingleton(UnitySingletonAttribute.Type.ExistsInScene, true, "")]
public class SlideCamera : UnitySingleton<SlideCamera>
{
    //==========VARIABLES==========
    #region VARIABLES
    public const float slideDuration = 0.5f;
    #endregion

    //==========FUNCTIONS==========
    #region FUNCTIONS

    #region PROPERTIES
    public float CameraWidth
    {
        // World-space width of the orthographic view, e.g. orthographicSize 5 at a 16:9 aspect
        // gives 5 * 1.78 * 2 ≈ 17.8 units.
        get
        {
            return GetComponent<Camera>().orthographicSize*
                   GetComponent<Camera>().aspect*2;
        }
    }
    public float CameraHeight
    {
        get
        {
            // orthographicSize is half the vertical extent, so doubling it gives the full height.
            return GetComponent<Camera>().orthographicSize*2;
        }
    }
    #endregion
   
    #region
    public IEnumerator SlideToLeft()
    {
        Vector3 destination = transform.position + Vector3.left * CameraWidth;
        Tween t = transform.DOMove(destination, slideDuration);
        // Checks once per frame, so the coroutine ends on the first frame after the tween stops
        // playing.
        while (t.IsPlaying())
            yield return null;
    }
    public IEnumerator SlideToRight()
    {
        Vector3 destination = transform.position + Vector3.right * CameraWidth;
        Tween t = transform.DOMove(destination, slideDuration);
        while (t.IsPlaying())
            yield return null;
    }
    
    /// <summary>
    /// n scales the offset in screen widths; n = 2 starts two screens to the left and covers both
    /// in the same half second.
    /// </summary>
    public IEnumerator SlideFromLeft(float n = 1f)
    {
        float distance = n * CameraWidth;
        Vector3 destination = transform.position;
        // The jump is instant, so the shifted view can show for a frame before the tween starts
        // moving back.
        transform.position += Vector3.left * distance;
        Tween t = transform.DOMove(destination, slideDuration);
        while (t.IsPlaying())
            yield return null;
    }
    public IEnumerator SlideFromRight()
    {
        Vector3 destination = transform.position;
        transform.position += Vector3.right * CameraWidth;
        Tween t = transform.DOMove(destination, slideDuration);
        while (t.IsPlaying())
            yield return null;
    }
    #endregion
    
    #region
    public IEnumerator SlideToDown()
    {
        Vector3 destination = transform.position + Vector3.down * CameraHeight;
        Tween t = transform.DOMove(destination, slideDuration);
        while (t.IsPlaying())
            yield return null;
    }
    public IEnumerator SlideFromUp()
    {
        Vector3 destination = transform.position;
        transform.position += Vector3.up * CameraHeight;
        Tween t = transform.DOMove(destination, slideDuration);
        while (t.IsPlaying())
            yield return null;
    }
    #endregion
    #endregion
}
