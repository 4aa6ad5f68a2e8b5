/*
 * Keeps the settings panel and the saved preferences in step. Initialization copies the stored
 * sound, music and resolution values into the toggles, and each setter writes a toggle or choice
 * back. Sound and music are switched by activating or deactivating the GameObjects that hold the
 * audio sources.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    #region Toggle Varibales

    public Toggle AmbientSound;
    public Toggle AmbientMusic;
    public Toggle amplifyColor;
    public Toggle lowQualityToggle;
    public Toggle midQualityToggle;
    public Toggle highQualityToggle;

    public Toggle lowResToggle;
    public Toggle medResToggle;
    public Toggle highResToggle;

    #endregion

    public AudioSource buttonAudioSource;

    public AudioSource bgMusicAudioSource;

    void OnEnable()
    {
        Initialization();
    }

    /// <summary>
    /// Initialize the settings Values.
    /// </summary>
    public void Initialization()
    {
        if (PlayerPrefsManager.GetAmbientSound() == 3)
        {
            AmbientSound.isOn = true;
        }
        else
        {
            AmbientSound.isOn = false;
        }

        if (PlayerPrefsManager.GetAmbientMusic() == 3)
        {
            AmbientMusic.isOn = true;
        }
        else
        {
            AmbientMusic.isOn = false;
        }

        // Stored values 506, 720 and 1080 select the low, medium and high toggles; any other value
        // leaves all three as they were.
        if (PlayerPrefsManager.GetResolution() == 506)
            lowResToggle.isOn = true;
        else if (PlayerPrefsManager.GetResolution() == 720)
            medResToggle.isOn = true;
        else if (PlayerPrefsManager.GetResolution() == 1080)
            highResToggle.isOn = true;

        // Called after the toggles are set, because both methods read the toggles rather than the
        // prefs.
        TurnSound();
        TurnMusic();
    }

    public void Set_AmbientSound()
    {
        if (AmbientSound.isOn)
            PlayerPrefsManager.SetAmbientSound(3);
        else
            PlayerPrefsManager.SetAmbientSound(0);

        TurnSound();

        // Played after TurnSound, so when sound has just been turned off the source's object is
        // inactive and no click plays.
        buttonAudioSource.Play();
    }

    public void Set_AmbientMusic()
    {
        if (AmbientMusic.isOn)
            PlayerPrefsManager.SetAmbientMusic(3);
        else
            PlayerPrefsManager.SetAmbientMusic(0);

        TurnMusic();

        buttonAudioSource.Play();
    }

    public void Set_AmplifyColor()
    {
        if (amplifyColor.isOn)
            PlayerPrefsManager.SetAmbientColor(3);
        else
            PlayerPrefsManager.SetAmbientColor(0);
        buttonAudioSource.Play();
    }

    //Graphics Settings 

    public void SetQualityLevel(int id)
    {
        buttonAudioSource.Play(); //Play Sound
        PlayerPrefsManager.SetQuality(id);
        // Saved and applied at once; passing false skips expensive changes such as anti-aliasing.
        QualitySettings.SetQualityLevel(id, false);
    }

    public void SetResolution(int id)
    {
        buttonAudioSource.Play(); //Play Sound

        // Only stored; the screen resolution is not changed here.
        PlayerPrefsManager.SetResolution(id);
    }

    /// <summary>
    /// Setting the music
    /// </summary>
    void TurnMusic()
    {
        bgMusicAudioSource.gameObject.SetActive(AmbientMusic.isOn);
    }

    /// <summary>
    /// Setting the sound.
    /// </summary>
    void TurnSound()
    {
        buttonAudioSource.gameObject.SetActive(AmbientSound.isOn);
    }
}
