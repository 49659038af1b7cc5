// Stand-in for the Unity engine: the built-in components that the scripts use. No physics, sound
// output or animation: each holds and answers the state that the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }


    public class SphereCollider : Collider
    {
    }


    public class Rigidbody : Component
    {
        /// <summary>
        /// Sets the position at once: there is no physics step to interpolate.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }
    }


    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return _bools.TryGetValue(name, out var value) && value;
        }
    }


    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }


    /// <summary>
    /// Plays nothing aloud; a clip counts as playing until its length has passed in game time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        private float _playedAt = float.NegativeInfinity;

        public void Play()
        {
            _playedAt = Time.time;
        }

        public bool isPlaying
        {
            get { return clip != null && Time.time < _playedAt + clip.length; }
        }
    }


    /// <summary>
    /// A blank placeholder: no pixels are drawn.
    /// </summary>
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }
}
