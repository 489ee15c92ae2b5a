using UnityEngine;
using UnityEngine.UI;

public class ControlsSettings : MonoBehaviour
{
    public Slider masterSlider;
    public static float MouseSens;

    void Start()
    {
        LoadSensitivity();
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
        // MouseSens is static, so it starts at 0 each run unless set elsewhere.
        masterSlider.value = MouseSens;
        MouseLook.mouseXSensitivity = MouseSens;
        MouseLook.mouseYSensitivity = MouseSens;
    }
}
