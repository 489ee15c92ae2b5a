/*
 * Wraps a PlayerInput action set and exposes each action of its Main map as a getter that returns
 * a plain value. Start creates the action set and enables the map. Every getter returns zero or
 * false while the Main map is disabled, so disabling that map silences all of them at once.
 */
using JetBrains.Annotations;
using UnityEngine;

public class InputHandler : MonoBehaviour
{
    public PlayerInput controls;
    Vector3 movementInput;


    private void Start()
    {
        controls = new PlayerInput();
        controls.Main.Enable();
    }

    public Vector2 GetMovementInput()
    {
        if(controls.Main.enabled)
        return controls.Main.Movement.ReadValue<Vector2>();

        else return Vector2.zero;
    }

    public bool GetJumpInput()
    {
        if(controls.Main.enabled)
        return controls.Main.Jump.triggered;

        else return false;
    }

    public bool GetSprintInput()
    {
        // inProgress stays true while sprint is held, while triggered is true only in the frame
        // the action fires.
        if(controls.Main.enabled)
        return controls.Main.Sprint.inProgress;
        
        else return false;
    }

    public bool GetPauseInput()
    {
        if(controls.Main.enabled)
        return controls.Main.Pause.triggered;

        else return false;
    }

    public bool GetCrouchInput()
    {
        if(controls.Main.enabled)
        return controls.Main.Crouch.triggered;

        else return false;
    }

    public bool GetSpeedGunInput()
    {
        if(controls.Main.enabled)
        return controls.Main.SpeedGunShoot.triggered;

        else return false;
    }

    public bool GetSlowGunInput()
    {
        if(controls.Main.enabled)
        return controls.Main.SlowGunShoot.triggered;

        else return false;
    }

    public float GetChangePowerInput()
    {
        // (0, 120) normalizes to (0, 1), giving 1, and (0, 0) gives 0; any nonzero x makes y
        // smaller than 1 in size.
        if(controls.Main.enabled)
        return controls.Main.ChangeGunPower.ReadValue<Vector2>().normalized.y;

        else return 0;
    }

    public bool GetStartDialogueInput()
    {
        if(controls.Main.enabled)
        return controls.Main.StartDialogue.triggered;

        else return false;
    }




}
