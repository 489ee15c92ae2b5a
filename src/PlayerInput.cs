/*
 * Defines the game's input actions as one action map, built in the constructor from fixed keyboard
 * and mouse bindings. Every action reads from the shared map, so none reports input until Enable
 * has been called on it.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions: the Main map, each action with the keys or mouse controls bound to it.
/// </summary>
public class PlayerInput
{
    /// <summary>
    /// One action set is created with each PlayerInput and kept for its lifetime.
    /// </summary>
    public MainActions Main { get; } = new MainActions();

    public class MainActions
    {
        private readonly InputActionMap map = new InputActionMap();
        public readonly InputAction Movement;
        public readonly InputAction Jump;
        public readonly InputAction Sprint;
        public readonly InputAction Pause;
        public readonly InputAction Crouch;
        public readonly InputAction SlowGunShoot;
        public readonly InputAction SpeedGunShoot;
        public readonly InputAction ChangeGunPower;
        public readonly InputAction StartDialogue;

        public MainActions()
        {
            Movement = map.AddAction("Movement");
            // Movement has no plain binding, only a WASD composite. It is read as a Vector2, with
            // W/S on y and D/A on x.
            Movement.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/w")
                .With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a")
                .With("Right", "<Keyboard>/d");
            Jump = map.AddAction("Jump", "<Keyboard>/space");
            Sprint = map.AddAction("Sprint", "<Keyboard>/leftShift");
            Pause = map.AddAction("Pause", "<Keyboard>/escape");
            Crouch = map.AddAction("Crouch", "<Keyboard>/leftCtrl");
            SlowGunShoot = map.AddAction("SlowGunShoot", "<Mouse>/leftButton");
            SpeedGunShoot = map.AddAction("SpeedGunShoot", "<Mouse>/rightButton");
            // The scroll wheel is read as a value, not pressed like a button.
            ChangeGunPower = map.AddAction("ChangeGunPower", "<Mouse>/scroll");
            StartDialogue = map.AddAction("StartDialogue", "<Keyboard>/t");
        }

        /// <summary>
        /// Reports whether Enable has been called, since all actions share the one map.
        /// </summary>
        public bool enabled => map.enabled;

        public void Enable() => map.Enable();
    }
}
