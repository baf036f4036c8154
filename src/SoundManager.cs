/*
 * Keeps one AudioSource's playback in line with the musicOn setting by checking it every frame, so
 * a change made elsewhere, such as by SoundButton, stops or starts the music one frame later.
 */
using UnityEngine;
using Jalsaro;

[UnitySingleton(UnitySingletonAttribute.Type.LoadedFromResources, false, "SoundManager")]
public class SoundManager : UnitySingleton<SoundManager>
{
    //==========VARIABLES==========
    #region VARIABLES
    private AudioSource audioSource;
    #endregion

    //==========FUNCTIONS==========
    #region FUNCTIONS
    protected override void OnAwake()
    {
        audioSource = GetComponent<AudioSource>();           
    }

    private void Update()
    {
        if (audioSource.isPlaying && !DataManager.Data.musicOn)
            audioSource.Stop();
        if (!audioSource.isPlaying && DataManager.Data.musicOn)
            audioSource.Play();
    }
    #endregion
}
