// Stand-in for Unity: the keyboard and mouse, read through the old Input API and through the Input
// System's action maps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        A,
        D,
        E,
        F,
        Q,
        S,
        T,
        W,
        Space,
        Escape,
        LeftShift,
        LeftControl,
        Mouse0,
        Mouse1
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        /// <summary>
        /// Stand-in only: the host holds or releases a key from the next frame on.
        /// </summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
                held.Add(key);
            else
                held.Remove(key);
        }

        /// <summary>
        /// Stand-in only: the host moves the mouse ("Mouse X", "Mouse Y") or its wheel ("Mouse
        /// ScrollWheel").
        /// </summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // A key is down in the frame it went from released to held.
        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(held.Except(before));
            before.Clear();
            before.UnionWith(held);
        }
    }
}

namespace UnityEngine.InputSystem.Utilities { }
namespace UnityEngine.InputSystem.LowLevel { }
namespace UnityEngine.InputSystem.Layouts { }
namespace UnityEngine.InputSystem.Controls { }

namespace UnityEngine.InputSystem
{
    public class InputActionMap
    {
        public bool enabled { get; private set; }

        public InputAction AddAction(string name, string binding = null)
        {
            var action = new InputAction(name, this);
            if (binding != null)
                action.bindings[""] = binding;
            return action;
        }

        public void Enable() => enabled = true;
    }

    /// <summary>
    /// Reads the stand-in devices through binding paths such as "&lt;Keyboard&gt;/space",
    /// "&lt;Mouse&gt;/leftButton" and "&lt;Mouse&gt;/scroll".
    /// </summary>
    public class InputAction
    {
        public readonly string name;
        readonly InputActionMap map;
        // Binding paths by composite part; a plain binding has the part "".
        internal readonly Dictionary<string, string> bindings = new Dictionary<string, string>();

        internal InputAction(string name, InputActionMap map)
        {
            this.name = name;
            this.map = map;
        }

        public bool triggered => map.enabled && bindings.Values.Any(path => Input.GetKeyDown(Key(path)));
        public bool inProgress => map.enabled && bindings.Values.Any(path => Input.GetKey(Key(path)));

        /// <summary>
        /// A Vector2: the scroll wheel, or the 2D-vector composite of its Up, Down, Left and Right keys.
        /// </summary>
        public T ReadValue<T>() where T : struct => (T)(object)(bindings.ContainsValue("<Mouse>/scroll")
            ? new Vector2(0, Input.GetAxis("Mouse ScrollWheel"))
            : new Vector2(Held("Right") - Held("Left"), Held("Up") - Held("Down")).normalized);

        float Held(string part) => Input.GetKey(Key(bindings[part])) ? 1 : 0;

        static KeyCode Key(string path)
        {
            string control = path.Substring(path.IndexOf('/') + 1);
            return control switch
            {
                "leftCtrl" => KeyCode.LeftControl,
                "leftButton" => KeyCode.Mouse0,
                "rightButton" => KeyCode.Mouse1,
                _ => Enum.TryParse(control, true, out KeyCode key) ? key : KeyCode.None
            };
        }

        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax(this);

        public struct CompositeSyntax
        {
            readonly InputAction action;

            internal CompositeSyntax(InputAction action) => this.action = action;

            public CompositeSyntax With(string name, string binding)
            {
                action.bindings[name] = binding;
                return this;
            }
        }
    }
}
