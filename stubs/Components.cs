// Stands in for the Unity engine's 2D physics, animation, audio, sprite and camera components. Not Unity's code.
// There is no collision detection: a host sends collision and trigger messages with SendMessage.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force, Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1;
        public float angularVelocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity = new Vector2(velocity.x + force.x / mass * Scale(mode), velocity.y + force.y / mass * Scale(mode));
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            angularVelocity += torque / mass * Mathf.Rad2Deg * Scale(mode);
        }

        static float Scale(ForceMode2D mode) => mode == ForceMode2D.Impulse ? 1 : Time.deltaTime;
    }

    public class Collider2D : Component
    {
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public class Collision2D
    {
        public GameObject gameObject;

        public Collision2D(GameObject other) => gameObject = other;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only each object's transform position is measured against the radius, and every
        /// Collider2D on it is returned; Unity tests the collider shapes instead.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Host.scene.Where(go => go.activeInHierarchy && new Vector2(go.transform.position.x - point.x, go.transform.position.y - point.y).magnitude <= radius)
                .SelectMany(go => go.components.OfType<Collider2D>()).ToArray();
    }

    public class Animator : Component
    {
        Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
        public bool GetBool(string name) => values.TryGetValue(name, out bool value) && value;

        internal override Component Clone(GameObject owner)
        {
            var copy = (Animator)base.Clone(owner);
            copy.values = new Dictionary<string, bool>(values);
            return copy;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public bool mute;
        // Not Unity API: the clips played, in order, for a host to read.
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);

        internal override Component Clone(GameObject owner)
        {
            var copy = (AudioSource)base.Clone(owner);
            copy.played = new List<AudioClip>();
            return copy;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Camera : Component
    {
        public float orthographicSize;

        /// <summary>
        /// The first active object with a Camera is returned, unlike Unity, which looks for the
        /// MainCamera tag.
        /// </summary>
        public static Camera main => Host.scene.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}
