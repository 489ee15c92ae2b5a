/*
 * Loads the saved music and effects volumes from PlayerPrefs, shows them on two sliders and
 * applies them to the mixer. After that, every slider change updates the static value, the mixer
 * parameter and the saved key together. Start must call Load before it adds the listeners.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioSettings : MonoBehaviour
{

    [SerializeField] private AudioMixer mixer;


    [SerializeField] private Slider musicVolumeSlider;
    [SerializeField] private Slider sfxVolumeSlider;

    /// <summary>
    /// Static, so every instance shares one value for the whole run; each is saved under its own
    /// field name as the PlayerPrefs key.
    /// </summary>
    public static float MusicVolume;
    public static float SfxVolume;

    private void Start()
    {
        Load();
        musicVolumeSlider.onValueChanged.AddListener(ChangeMusicVolume);
        sfxVolumeSlider.onValueChanged.AddListener(ChangeSfxVolume);
    }

    private void Load()
    {
        // With no saved key, both volumes start at -10 on the slider and in the mixer.
        MusicVolume = PlayerPrefs.GetFloat(nameof(MusicVolume), -10);
        SfxVolume = PlayerPrefs.GetFloat(nameof(SfxVolume), -10);
        // Sliders are set before listeners are added, so loading does not re-save; the mixer is
        // set here.
        musicVolumeSlider.value = MusicVolume;
        sfxVolumeSlider.value = SfxVolume;
        mixer.SetFloat("Music", MusicVolume);
        mixer.SetFloat("Sound", SfxVolume);
    }

    private void ChangeMusicVolume(float value)
    {
        MusicVolume = value;
        mixer.SetFloat("Music", MusicVolume);
        PlayerPrefs.SetFloat(nameof(MusicVolume), MusicVolume);
    }

    private void ChangeSfxVolume(float value)
    {
        SfxVolume = value;
        mixer.SetFloat("Sound", SfxVolume);
        PlayerPrefs.SetFloat(nameof(SfxVolume), SfxVolume);
    }
}
