using UnityEngine;
using UnityEngine.UI;

public class ControlsSettings : MonoBehaviour
{
    public Slider masterSlider;
    public static float MouseSens = MouseLook.mouseXSensitivity;

    void Start()
    {
        LoadSensitivity();
        masterSlider.onValueChanged.AddListener(ChangeSensitivity);
    }

    /// <summary>
    /// One value drives both mouse axes.
    /// </summary>
    void ChangeSensitivity(float value)
    {

        MouseSens = value;
        MouseLook.mouseXSensitivity = MouseSens;
        MouseLook.mouseYSensitivity = MouseSens;
    }

    void LoadSensitivity()
    {
        // MouseSens is static, so it starts at MouseLook's default and keeps the choice for the run.
        masterSlider.value = MouseSens;
        MouseLook.mouseXSensitivity = MouseSens;
        MouseLook.mouseYSensitivity = MouseSens;
    }
}
