/*
 * Pause overlay that animates itself in on Awake. It first fades the background to 80 % alpha,
 * then slides the panel in from one canvas width off the left edge. Resume and level-menu both run
 * FadeOut, which plays the same steps in reverse. When FadeOut ends, resume destroys the overlay
 * and level-menu switches the scene. clicked makes sure only the first of these requests,
 * including one from the Escape key, starts a transition.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Jalsaro;

public class PauseMenu : MonoBehaviour
{
    public Image backgroundImage;
    public Button levelMenuButton;
    public Button resumeButton;
    public RectTransform container;

    Vector2 containerOutPos;
    Vector2 containerInPos;

    const float fadeDuration = 0.2f;
    const float buttonAnimationDuration = 0.2f;

    Color backgroundFadeInColor;
    Color backgroundFadeOutColor;

    bool clicked;

    private void Awake()
    {
        // register button events
        levelMenuButton.onClick.AddListener(OnLevelMenuButtonClicked);
        resumeButton.onClick.AddListener(OnResumeButtonClicked);

        // setup background image colors
        var canvas = GetComponent<Canvas>();
        var screenSize = canvas.GetComponent<RectTransform>().sizeDelta;

        containerInPos = container.anchoredPosition;
        // Off-screen position: the same height, shifted left by the canvas width.
        containerOutPos = new Vector2(-screenSize.x, containerInPos.y);
        container.anchoredPosition = containerOutPos;

        backgroundFadeInColor = backgroundImage.color;
        backgroundFadeInColor.a = 0.8f;

        backgroundFadeOutColor = backgroundFadeInColor;
        backgroundFadeOutColor.a = 0f;

        backgroundImage.color = backgroundFadeOutColor;

        // The panel slides in only after the fade ends, so the two animations play one after the
        // other.
        backgroundImage.DOColor(backgroundFadeInColor, fadeDuration).OnComplete(() =>
        {
            container.DOAnchorPos(containerInPos, fadeDuration);
        });
     }

    private void OnLevelMenuButtonClicked()
    {
        // Ignores further clicks while a fade-out is running, so the callback is not queued twice.
        if (clicked)
            return;

        clicked = true;

        FadeOut(() =>
        {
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

    private void FadeOut(System.Action onComplete)
    {
        // Reverse of the opening: the panel slides out first, then the background fades, then the
        // callback runs.
        container.DOAnchorPos(containerOutPos, fadeDuration).OnComplete(() =>
        {
            backgroundImage.DOColor(backgroundFadeOutColor, fadeDuration).OnComplete(() =>
            {
                onComplete();
            });
        });
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape resumes, as the resume button does.
            OnResumeButtonClicked();
        }
    }
}
