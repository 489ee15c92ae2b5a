/*
 * Loads MainMenu to check its buttons, the audio, sensitivity and graphics settings, the dropdown
 * sample and the music player. LevelBoss is loaded once to check mouse look. Static settings such
 * as GraphicsSettings' current choice and MouseLook's sensitivity outlast a scene load, so the
 * graphics test clears them before loading.
 */
using FG_Graphics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MenuOpensWithSettingsHiddenPlaysAndQuits()
    {
        Load("MainMenu");
        Assert.False(Find("Settings").activeSelf);
        Assert.True(Find("Menu").activeSelf);

        bool quit = false;
        // QuitGame is checked through the Application.quitting event it must raise.
        Application.quitting += () => quit = true;
        Run("click MainMenu.QuitGame");
        Assert.True(quit);

        Run("click MainMenu.PlayGame");
        Assert.Equal("LevelBoss", ActiveScene);
    }

    [Fact]
    public void AudioSlidersShowSavedVolumesAndSetTheMixer()
    {
        // With saved preferences cleared, both sliders show the default of -10.
        PlayerPrefs.DeleteAll();
        Load("MainMenu");
        Run("show Settings");
        Assert.Equal(-10, Get<Slider>("MusicSlider").value);
        Assert.Equal(-10, Get<Slider>("SfxSlider").value);

        Run("set MusicSlider -20");
        Run("set SfxSlider -30");
        // The music slider sets the mixer's Music parameter, and the effects slider sets its Sound
        // parameter.
        Scenes.Mixer.GetFloat("Music", out float music);
        Scenes.Mixer.GetFloat("Sound", out float sound);
        Assert.Equal((-20f, -30f), (music, sound));

        // The saved volumes reach the mixer when the settings load.
        Scenes.Mixer.SetFloat("Music", 0);
        Load("MainMenu");
        Run("show Settings");
        Assert.Equal(-20, Get<Slider>("MusicSlider").value);
        Assert.Equal(-30, Get<Slider>("SfxSlider").value);
        // Music is back to -20 although the mixer had been set to 0, so the saved value was
        // applied again on load.
        Scenes.Mixer.GetFloat("Music", out music);
        Assert.Equal(-20, music);
    }

    [Fact]
    public void SensitivitySliderSetsMouseLookAndTheMouseTurnsTheView()
    {
        Load("MainMenu");
        Run("show Settings");
        // Opening the settings keeps the default sensitivity.
        Assert.Equal(100, MouseLook.mouseXSensitivity);

        Run("set SensitivitySlider 50");
        Assert.Equal((50f, 50f), (MouseLook.mouseXSensitivity, MouseLook.mouseYSensitivity));

        // 10 and 5 times 50 times 0.02 s: the body turns 10 degrees right, the view 5 up.
        Load("LevelBoss");
        Run("mouse=10,5");
        Assert.Equal(Sin(10), Find("Player").transform.forward.x, 3);
        Assert.Equal(Sin(5), Find("Camera").transform.forward.y, 3);
    }

    [Fact]
    public void GraphicsSettingsApplyTheDisplayThenTheChoice()
    {
        // Clearing the statics and setting the screen to 800 × 600 leaves the display to pick the
        // first choice. The asserts below show that display as 1920 × 1080 at 60.
        GraphicsSettings.CurrentResolution = default;
        GraphicsSettings.CurrentFps = 0;
        Screen.SetResolution(800, 600, true);
        Load("MainMenu");
        Run("show Settings");
        Assert.Equal((1920, 1080, 60), (Screen.width, Screen.height, Application.targetFrameRate));
        Assert.Equal(2, Get<TMP_Dropdown>("ResolutionDropdown").value);
        // So 1920 × 1080 is item 2 of the resolution list, and 60 is item 1 of the rate list.
        Assert.Equal(1, Get<TMP_Dropdown>("FpsDropdown").value);

        Run("set ResolutionDropdown 0");
        Run("set FpsDropdown 3");
        // Resolution item 0 is 1280 × 720, and rate item 3 is 120.
        Assert.Equal((1280, 720, 120), (Screen.width, Screen.height, Application.targetFrameRate));

        // The choice outlives the scene.
        Load("MainMenu");
        Run("show Settings");
        Assert.Equal((1280, 120), (Screen.width, Application.targetFrameRate));
        Assert.Equal(0, Get<TMP_Dropdown>("ResolutionDropdown").value);

        // A display that is not listed takes the first size and the next rate up.
        GraphicsSettings.CurrentResolution = default;
        GraphicsSettings.CurrentFps = 0;
        // The display is saved and put back right after the load, so later tests see it unchanged.
        var display = Screen.currentResolution;
        Screen.currentResolution = new UnityEngine.Resolution { width = 2560, height = 1440, refreshRateRatio = new RefreshRate { value = 165 } };
        Load("MainMenu");
        Run("show Settings");
        Screen.currentResolution = display;
        // Rate item 5, which is 240, is the first listed rate above 165.
        Assert.Equal((1280, 240), (Screen.width, Application.targetFrameRate));
        Assert.Equal((0, 5), (Get<TMP_Dropdown>("ResolutionDropdown").value, Get<TMP_Dropdown>("FpsDropdown").value));
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOnceOneIsSelected()
    {
        Load("MainMenu");
        Run("click DropdownSample.OnButtonClick");
        Assert.Equal("Error: Please make a selection", Get<TextMeshProUGUI>("DropdownText").text);

        // Until both dropdowns have a selection, the button shows an error. After that it shows
        // the two item indices.
        Run("set DropdownWithoutPlaceholder 1");
        Run("set DropdownWithPlaceholder 2");
        Run("click DropdownSample.OnButtonClick");
        Assert.Equal("Selected values:\n1 - 2", Get<TextMeshProUGUI>("DropdownText").text);
    }

    [Fact]
    public void MusicPlaysAnotherClipWhenOneEnds()
    {
        Load("MainMenu");
        AudioSource music = Get<AudioSource>("MusicManager");
        Assert.True(music.isPlaying);
        // Each clip lasts one second.
        Run("60");
        // Sixty frames outlast the first clip, so a source still playing means another clip was
        // started.
        Assert.True(music.isPlaying);
    }
}
