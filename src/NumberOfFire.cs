/*
 * Shows the current fire count as a label that animates whenever the count changes, and hides it
 * when the level ends or restarts. FireManager's change event supplies the count, and Level's
 * complete, game-over and restart events hide the label. currentNumber is -1 while the label is
 * hidden, so the first count after Awake or a restart pops the label in. Later counts shrink the
 * label, swap its text and grow it back. changeSeq holds the running tween so that a new change
 * can finish it before starting its own.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NumberOfFire : MonoBehaviour
{
    public Text fireNumberText;

    /// <summary>
    /// The running scale sequence; a new change completes it first, so it ends at its final scale
    /// instead of fighting the new tween.
    /// </summary>
    private Sequence changeSeq;
    /// <summary>
    /// -1 means no count has been shown since Awake or the last restart; valid counts are 0 or
    /// more.
    /// </summary>
    private int currentNumber = -1;

    private void Awake()
    {
        // The label starts hidden and only scales in when the first count arrives.
        fireNumberText.rectTransform.localScale = Vector3.zero;
    }

    private void OnEnable()
    {
        Level.EventComplete.Register(OnLevelComplete);
        Level.EventGameOver.Register(OnGameOver);
        Level.EventRestart.Register(OnRestart);
        FireManager.EventFireNumberChange.Register(OnFireNumberChanged);
    }

    private void OnDisable()
    {
        Level.EventComplete.Unregister(OnLevelComplete);
        Level.EventGameOver.Unregister(OnGameOver);
        Level.EventRestart.Unregister(OnRestart);
        FireManager.EventFireNumberChange.Unregister(OnFireNumberChanged);
    }

    private void OnFireNumberChanged(int nFire)
    {
        // Negative counts are shown as 0.
        ChangeFireNumber(Mathf.Max(nFire, 0));
    }

    private void ChangeFireNumber(int number)
    {
        if(currentNumber == -1)
        {
            currentNumber = number;

            // Completing the old sequence runs its text callback, which reads currentNumber, so
            // the label already shows the new value once this call returns.
            if (changeSeq != null)
                changeSeq.Complete();

            fireNumberText.text = Mathf.Max(0, currentNumber) + string.Empty;
            changeSeq = DOTween.Sequence();
            changeSeq.Append(fireNumberText.rectTransform.DOScale(Vector3.one, 0.3f));
        }
        else if (currentNumber != number)
        {
            currentNumber = number;

            if (changeSeq != null)
                changeSeq.Complete();

            changeSeq = DOTween.Sequence();
            // The text is swapped while the label is at scale 0, so the old and new digits never
            // show at full size; a change takes 0.3 s to shrink plus 0.3 s to grow.
            changeSeq.Append(fireNumberText.rectTransform.DOScale(Vector3.zero, 0.3f).OnComplete(() => { fireNumberText.text = Mathf.Max(0, currentNumber) + string.Empty; }));
            changeSeq.Append(fireNumberText.rectTransform.DOScale(Vector3.one, 0.3f));
        }
    }

    private void OnRestart()
    {
        // Kills changeSeq so it cannot scale the label back up; the next count pops it in again.
        changeSeq?.Kill();
        currentNumber = -1;
        fireNumberText.rectTransform.DOScale(Vector3.zero, 0.3f);
    }

    private void OnLevelComplete()
    {
        fireNumberText.rectTransform.DOScale(Vector3.zero, 0.3f);
    }

    private void OnGameOver()
    {
        fireNumberText.rectTransform.DOScale(Vector3.zero, 0.3f);
    }
}
