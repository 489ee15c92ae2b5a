// Stand-in for Unity: boxes for physics, with gravity, landing, raycasts and trigger and collision
// messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box about the object's position.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool isTrigger;
        internal abstract Vector3 Center { get; }
        internal abstract Vector3 HalfSize { get; }
        internal Vector3 Min => Center - HalfSize;
        internal Vector3 Max => Center + HalfSize;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Center => transform.position;
        internal override Vector3 HalfSize => size * 0.5f;
    }

    /// <summary>
    /// A box of radius 0.5 and height 2 that moves where it is told.
    /// </summary>
    public class CharacterController : Collider
    {
        internal override Vector3 Center => transform.position;
        internal override Vector3 HalfSize => new Vector3(0.5f, 1, 0.5f);

        /// <summary>
        /// Move shifts the position here with no collision check. Unity's CharacterController stops
        /// at colliders it runs into.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    /// <summary>
    /// Of mass 1; moves by its velocity each physics step unless kinematic.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public Quaternion rotation => transform.rotation;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime);

        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public class Collision { }

    public struct RaycastHit
    {
        public Collider collider;
        internal float distance;
    }

    /// <summary>
    /// Each layer name gets its own number the first time it is named; 0 is Default.
    /// </summary>
    public struct LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default" };
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>
        /// Unity's NameToLayer gives -1 for a name that no layer has. This stub adds the name as a
        /// new layer instead, so any name yields a number.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName))
                layers.Add(layerName);
            return layers.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) =>
            layerNames.Aggregate(0, (mask, layerName) => mask | 1 << NameToLayer(layerName));
    }

    public static class Physics
    {
        const float Gravity = -9.81f, Contact = 0.001f;
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders(int layerMask) => Engine.objects
            .Where(go => go.activeInHierarchy && (layerMask & 1 << go.layer) != 0)
            .SelectMany(go => go.GetComponents<Collider>()).ToList();

        /// <summary>
        /// The nearest box on the mask that the ray enters within range; a box holding the origin
        /// is not hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (Collider box in Colliders(layerMask))
            {
                float near = float.MinValue, far = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float origin = ray.origin[axis], direction = ray.direction[axis];
                    float min = box.Min[axis], max = box.Max[axis];
                    if (direction == 0)
                    {
                        if (origin < min || origin > max)
                            far = -1;
                        continue;
                    }
                    float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near >= 0 && near <= far && near <= hitInfo.distance)
                    hitInfo = new RaycastHit { collider = box, distance = near };
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Colliders(layerMask).Any(box => Vector3.Distance(position, new Vector3(
                Math.Clamp(position.x, box.Min.x, box.Max.x),
                Math.Clamp(position.y, box.Min.y, box.Max.y),
                Math.Clamp(position.z, box.Min.z, box.Max.z))) <= radius);

        /// <summary>
        /// Moves the bodies, lands them on solid boxes below, then sends the messages of the contacts
        /// that began or ended.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            List<Collider> colliders = Colliders(~0);
            foreach (Collider box in colliders)
            {
                Rigidbody body = box.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic || box.isTrigger)
                    continue;
                if (body.useGravity)
                    body.velocity.y += Gravity * deltaTime;
                float bottom = box.Min.y;
                body.transform.position += body.velocity * deltaTime;
                if (body.velocity.y > 0)
                    continue;
                // A body is only pushed up onto the top of a box below it. Unlike Unity, no
                // sideways or upward contact is resolved.
                foreach (Collider ground in colliders)
                    if (ground.gameObject != box.gameObject && !ground.isTrigger && Overlaps(box, ground, 0, 0, 2)
                        && bottom >= ground.Max.y - 0.05f && box.Min.y < ground.Max.y)
                    {
                        body.transform.position += new Vector3(0, ground.Max.y - box.Min.y, 0);
                        body.velocity.y = 0;
                    }
            }

            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (b.isTrigger)
                        (a, b) = (b, a);
                    if (a.gameObject != b.gameObject && Overlaps(a, b, -Contact, 0, 1, 2) && (a.isTrigger
                        ? !b.isTrigger && (Body(b) || b is CharacterController)
                        : Body(a) || Body(b)))
                        touching.Add((a, b));
                }

            foreach (var (a, b) in touching.Except(contacts).ToList())
                Touch(a, b, a.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            // Only triggers get an exit message. Unlike Unity, no OnCollisionExit or Stay message
            // is ever sent, and the Collision passed carries no contact data.
            foreach (var (a, b) in contacts.Except(touching).Where(pair => pair.Item1.isTrigger).ToList())
                Touch(a, b, "OnTriggerExit");
            contacts = touching;
        }

        static bool Body(Collider box) => box.GetComponent<Rigidbody>() != null;

        // Overlapping on each axis given, by more than margin; a small negative margin takes in
        // boxes that only touch.
        static bool Overlaps(Collider a, Collider b, float margin, params int[] axes) =>
            axes.All(axis => a.Min[axis] < b.Max[axis] - margin && a.Max[axis] > b.Min[axis] + margin);

        static void Touch(Collider a, Collider b, string message)
        {
            bool trigger = a.isTrigger;
            Engine.SendMessage(a.gameObject, message, trigger ? b : new Collision());
            Engine.SendMessage(b.gameObject, message, trigger ? a : new Collision());
        }
    }
}
