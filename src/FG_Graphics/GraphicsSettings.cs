/*
 * Applies screen resolution and frame rate choices from two dropdowns and restores them when the
 * component starts. Start wires the dropdowns to ChangeResolution and ChangeFps, then LoadSettings
 * applies the stored values and moves each dropdown to match. The chosen values live in static
 * fields, so they outlast this component and a new instance reapplies them; zero in those fields
 * means nothing was chosen yet, and the display's own values are used instead. Dropdown indexes
 * map straight into resolutions and frameRates, so option order must match array order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace FG_Graphics
{
    /// <summary>
    /// Array.IndexOf finds these by value, since default struct equality compares width and height.
    /// </summary>
    [Serializable]
    public struct Resolution
    {
        public int width;
        public int height;

        public override string ToString()
        {
            return $"{width}x{height}";
        }
    }

    public class GraphicsSettings : MonoBehaviour
    {
        [Header("Graphics Settings")]
        [SerializeField] private TMP_Dropdown resolutionDropdown;
        [SerializeField] private TMP_Dropdown fpsDropdown;

        public Resolution[] resolutions;
        /// <summary>
        /// Kept in ascending order, since LoadFps takes the first rate at or above the display's;
        /// the last entry asks for no practical cap and ensures that search always finds a match.
        /// </summary>
        private int[] frameRates = new int[]
        {
            30,
            60,
            75,
            120,
            144,
            240,
            int.MaxValue
        };

        public static Resolution CurrentResolution;
        public static int CurrentFps;

        // Start is called before the first frame update
        void Start()
        {
            // Added before LoadSettings, so when loading moves a dropdown to a different index,
            // its handler runs again.
            resolutionDropdown.onValueChanged.AddListener(ChangeResolution);
            fpsDropdown.onValueChanged.AddListener(ChangeFps);

            LoadSettings();
        }

        // Resolution settings
        void ChangeResolution(int index)
        {
            Resolution resolution = resolutions[index];
            Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
            CurrentResolution = resolution;
        }

        void LoadResolution()
        {
            // A zero side means no resolution has been chosen yet in this run.
            if(CurrentResolution.width == 0 || CurrentResolution.height == 0)
            {
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, Screen.fullScreen);
                CurrentResolution = new Resolution
                {
                    width = Screen.currentResolution.width,
                    height = Screen.currentResolution.height
                };
                // A display size that is not listed gives way to the first listed one, so the
                // dropdown shows what is applied.
                if (Array.IndexOf(resolutions, CurrentResolution) < 0)
                    ChangeResolution(0);
                resolutionDropdown.value = Array.IndexOf(resolutions, CurrentResolution);
            }
            else
            {
                Screen.SetResolution(CurrentResolution.width, CurrentResolution.height, Screen.fullScreen);
                resolutionDropdown.value = Array.IndexOf(resolutions, CurrentResolution);
            }
        }

        // FPS Settings
        void ChangeFps(int index)
        {
            Application.targetFrameRate = frameRates[index];
            CurrentFps = frameRates[index];
        }

        void LoadFps()
        {
            if(CurrentFps == 0)
            {
                // The refresh rate is truncated, so 59.94 Hz becomes 59; the first listed rate at
                // or above it is taken, e.g. 60 for 59 and 240 for 165.
                int currentRate = (int)Screen.currentResolution.refreshRateRatio.value;
                currentRate = Array.Find(frameRates, rate => rate >= currentRate);
                Application.targetFrameRate = currentRate;
                CurrentFps = currentRate;
                fpsDropdown.value = Array.IndexOf(frameRates, CurrentFps);
            }
            else
            {
                Application.targetFrameRate = CurrentFps;
                fpsDropdown.value = Array.IndexOf(frameRates, CurrentFps);
            }
        }

        void LoadSettings()
        {
            LoadResolution();
            LoadFps();
        }
    }
}
