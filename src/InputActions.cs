/*
 * Declares the choices for the active input action map and the gun's mode: slowdown, speedup or
 * merged.
 */
using UnityEngine.InputSystem.Utilities;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.LowLevel;
using UnityEngine.InputSystem.Layouts;
using UnityEngine.InputSystem.Controls;

public enum ActionMap
{
    Main,
    BirdView
}

public enum GunMode
{
    Slowdown,
    Speedup,
    Merged
}
