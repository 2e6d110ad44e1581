// Stand-in for the Unity engine: animation, sprites, sound and particles only keep the state the scripts set.
namespace UnityEngine
{
    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class SpriteRenderer : Component { public bool flipX; }
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        // a parameter never set reads 0 dB
        public bool GetFloat(string name, out float value)
        {
            value = parameters.GetValueOrDefault(name);
            // Unknown names still return true here; Unity returns false for them.
            return true;
        }
    }
}
