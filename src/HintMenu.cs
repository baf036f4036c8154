/*
 * Popup that lets the player use a hint. On wake it fills in the hint count and animates in: the
 * background fades to 0.8 alpha, then the panel slides in from the left. Closing reverses this,
 * moving the panel out and then fading the background, and runs the close action at the end. The
 * clicked flag stops a second tap from starting another close during the animation. While open,
 * the menu refreshes the count when IAPManager reports a hint purchase.
 */
using Jalsaro;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HintMenu : MonoBehaviour
{
    public Image backgroundImage;
    public RectTransform container;
    public Text numberOfHintText;
    public Button resumeButton;
    public Button useHintButton;

    private Vector2 containerOutPos;
    private Vector2 containerInPos;

    private const float fadeDuration = .2f;
    private const float buttonAnimationDuration = .2f;

    private Color backgroundFadeInColor;
    private Color backgroundFadeOutColor;

    private Tween noMoreHintShake;

    private bool clicked;
    
    private void Awake()
    {
        resumeButton.onClick.AddListener(OnResumeButtonClicked);
        useHintButton.onClick.AddListener(OnUseHintButtonClicked);
        UpdateHintNumber();
        InitAnimation();
    }

    private void InitAnimation()
    {
        Canvas canvas = GetComponent<Canvas>();
        Vector2 canvasSize = canvas.GetComponent<RectTransform>().sizeDelta;
        containerInPos = container.anchoredPosition;
        // The out position is one canvas width to the left, at the same y as the panel's placed
        // position.
        containerOutPos = new Vector2(-canvasSize.x, containerInPos.y); 
        container.anchoredPosition = containerOutPos;
        backgroundFadeInColor = backgroundImage.color;
        backgroundFadeInColor.a = 0.8f;
        backgroundFadeOutColor = backgroundFadeInColor; 
        backgroundFadeOutColor.a = 0f;
        backgroundImage.color = backgroundFadeOutColor;
        backgroundImage.DOColor(backgroundFadeInColor, fadeDuration)
            .OnComplete(() => {
                container.DOAnchorPos(containerInPos, buttonAnimationDuration);
            });
    }

    private void OnLevelMenuButtonClicked()
    {
        if (clicked)
            return;
        clicked = true;
        FadeOut(() =>
        {
            Destroy(gameObject);
            UnitySingleton<CustomSceneManager>.Instance.GameToLevelMenu();
        });
    }

    private void OnResumeButtonClicked()
    {
        if (clicked)
            return;
        clicked = true;
        FadeOut(() =>
        {
            Destroy(gameObject);
        });
    }

    private void OnUseHintButtonClicked()
    {
        // Once a choice has started closing the menu, further taps are ignored.
        if (clicked)
            return;
        
        // A hint already unlocked on this level is shown again without spending one.
        if (DataManager.Data.WasHintUnlocked(UnitySingleton<CustomSceneManager>.Instance.CurrentLevel))
        {
            clicked = true;
            FadeOut(() =>
            {
                Hint.EventShow.Fire();
                Destroy(gameObject);
            });
        }
        else if (DataManager.Data.numberOfHints > 0)
        {
            clicked = true;
            // Spends a hint, unlocks it for this level and saves at once, before the close
            // animation starts.
            DataManager.Data.UseHint();
            DataManager.Data.UnlockHint(UnitySingleton<CustomSceneManager>.Instance.CurrentLevel);
            DataManager.Save();
            AnalyticsManager.SendShowHintUsed(UnitySingleton<CustomSceneManager>.Instance.CurrentLevel);
            FadeOut(() =>
            {
                Hint.EventShow.Fire();
                Destroy(gameObject);
            });
            // Refreshes the text right away, so the lowered count shows during the fade out.
            UpdateHintNumber();
        }
        else
        {
            // Completing the previous shake first keeps shakes from stacking when the button is
            // tapped repeatedly.
            noMoreHintShake?.Complete();
            noMoreHintShake = numberOfHintText.rectTransform.DOShakeAnchorPos(.3f, 10f, 10, 90, false, true);
        }
    }

    private void FadeOut(Action onComplete)
    {
        container.DOAnchorPos(containerOutPos, buttonAnimationDuration)
            .OnComplete(() => {
                 backgroundImage.DOColor(backgroundFadeOutColor, fadeDuration)
                    .OnComplete(() => onComplete());
            });
    }

    private void UpdateHintNumber()
    {
        // Uses Turkish text when the language code is "tr" and English otherwise, with a separate
        // message for zero hints.
        if (DataManager.Data.languageCode == "tr")
        {
            numberOfHintText.text = DataManager.Data.numberOfHints + " tane ipucun kaldı";
            if (DataManager.Data.numberOfHints == 0)
                numberOfHintText.text = "Hiç ipucun kalmadı";
        }
        else
        {
            numberOfHintText.text = DataManager.Data.numberOfHints + " hints left";
            if (DataManager.Data.numberOfHints == 0)
                numberOfHintText.text = "No hints left";
        }
    }

    private void OnEnable()
    {
        // Subscribed only while enabled, so a disabled or destroyed menu is not updated.
        IAPManager.EventBuyHint += OnHintBought;
    }
    
    private void OnDisable()
    {
        IAPManager.EventBuyHint -= OnHintBought;
    }
    
    private void OnHintBought()
    {
        UpdateHintNumber();
    }
}
