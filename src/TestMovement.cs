/*
 * Tweens the object to x = -2, 0 and 2, five seconds each, and runs that sequence 100 times.
 */
using UnityEngine;
using DG.Tweening;

public class TestMovement : MonoBehaviour
{
    private void Awake()
    {
        Sequence sq = DOTween.Sequence();
        sq.Append(transform.DOMoveX(-2, 5));
        sq.Append(transform.DOMoveX(0, 5));
        sq.Append(transform.DOMoveX(2, 5));
        sq.SetLoops(100);
    }
}
