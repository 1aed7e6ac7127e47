// Stand-in for the Unity engine, written for this project (see README.md): colliders, rigid bodies,
// sprites, animator, audio and mixer. Nothing is drawn or heard; the state is kept for the scripts
// and the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        internal abstract float Reach { get; }

        internal bool Overlaps(Collider2D other) =>
            Vector3.Distance(transform.position, other.transform.position) <= Reach + other.Reach;
    }

    // Its radius grows with the transform's scale.
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Reach
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * Mathf.Max(System.Math.Abs(scale.x), System.Math.Abs(scale.y));
            }
        }
    }

    // Moved by its velocity and turned by its angular velocity (degrees a second) on each physics step.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public Vector2 position => transform.position;
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class Gradient { }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        void Awake()
        {
            if (playOnAwake) Play();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
