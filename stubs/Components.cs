// Stand-in for the Unity engine's built-in components and assets (the engine cannot run here):
// they keep the state that scripts set and read; nothing is simulated, played or rendered.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public bool isKinematic, useGravity = true;

        /// <summary>Changes the velocity by the mode, for a mass of 1.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            bool overTime = mode == ForceMode.Force || mode == ForceMode.Acceleration;
            // The velocity changes at once here, unlike Unity, which applies added forces in the
            // next physics step.
            velocity = velocity + force * (overTime ? Time.fixedDeltaTime : 1);
        }

        public void AddRelativeTorque(Vector3 torque)
        {
            angularVelocity = angularVelocity + transform.rotation * torque * Time.fixedDeltaTime;
        }

        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
    }

    public class Collider : Component { }

    public class WheelCollider : Collider
    {
        public float motorTorque, steerAngle;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider, otherCollider;
    }

    public class Collision : IEnumerable
    {
        public readonly Collider collider;
        public readonly ContactPoint[] contacts;

        public Collision(Collider other, Collider self, Vector3 point)
        {
            collider = other;
            contacts = new[] { new ContactPoint { point = point, thisCollider = self, otherCollider = other } };
        }

        public IEnumerator GetEnumerator() { return contacts.GetEnumerator(); }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main { get { return Engine.MainCamera(); } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        /// <summary>
        /// An empty body: no state changes here, unlike Unity, which starts the named state.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1, volume = 1;
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false once the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
    }

    public class AudioClip : Object { }
    public class Material : Object { }
    public class Sprite : Object { }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta, anchoredPosition;
    }

    public static class RectTransformUtility
    {
        /// <summary>For a screen space overlay canvas: the screen point less the rect's position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.transform.position;
            return true;
        }
    }
}
