/*
 * Cycles one UI button through four sound and music combinations, writing the choice into
 * DataManager.Data and showing a matching localized label. Awake derives the starting state from
 * the saved flags, and each click advances the state and then refreshes the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
    //==========ENUMS==========
    #region ENUMS
    private enum State
    {
        BothOn,
        SoundOnly,
        MusicOnly,
        BothOff
    }
    #endregion

    //==========VARIABLES==========
    #region VARIABLES

    private Text text;
    private State currentState;
    #endregion

    //==========FUNCTIONS==========
    #region FUNCTIONS

    #region UNITY
    private void Awake()
    {
        text = GetComponentInChildren<Text>();
        GetComponent<Button>().onClick.AddListener(OnButtonClicked);
        // Reads the stored flags before the first label is drawn, so the cycle continues from the
        // saved settings.
        currentState = GetState();
        UpdateText();
    }

    private void OnButtonClicked()
    {
        NextState();
        UpdateText();
    }

    #endregion
    /// <summary>
    /// Both flags true is checked first; if it came later, a true sound flag would report SoundOnly
    /// even with music on.
    /// </summary>
    private State GetState()
    {
        bool soundIsOn = DataManager.Data.soundOn;
        bool musicIsOn = DataManager.Data.musicOn;
        if (soundIsOn && musicIsOn)
            return State.BothOn;
        if (soundIsOn)
            return State.SoundOnly;
        if (musicIsOn)
            return State.MusicOnly;
        return State.BothOff;
    }

    private void NextState()
    {
        // The modulo 4 wraps the order BothOn, SoundOnly, MusicOnly, BothOff and back to BothOn,
        // which relies on the enum values being 0 to 3 in declaration order.
        currentState = (State)(((int)currentState + 1) % 4);
        switch (currentState)
        {
            case State.BothOff:
                DataManager.Data.soundOn = false;
                DataManager.Data.musicOn = false;
                break;
            case State.BothOn:
                DataManager.Data.soundOn = true;
                DataManager.Data.musicOn = true;
                break;
            case State.SoundOnly:
                DataManager.Data.soundOn = true;
                DataManager.Data.musicOn = false;
                break;
            case State.MusicOnly:
                DataManager.Data.soundOn = false;
                DataManager.Data.musicOn = true;
                break;
        }
    }

    /// <summary>
    /// Each state maps to its own localization key; a state not listed here leaves the label as it
    /// was.
    /// </summary>
    private void UpdateText()
    {
        switch (currentState)
        {
            case State.BothOff:
                text.text = Localizer.GetText("ID_NO_SOUND_NO_MUSIC");
                break;
            case State.BothOn:
                text.text = Localizer.GetText("ID_SOUND_AND_MUSIC");
                break;
            case State.SoundOnly:
                text.text = Localizer.GetText("ID_SOUND_ONLY");
                break;
            case State.MusicOnly:
                text.text = Localizer.GetText("ID_MUSIC_ONLY");
                break;
        }
    }
    #endregion

}
