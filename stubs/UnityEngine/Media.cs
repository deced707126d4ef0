// A plain stand-in for the Unity engine, not the engine: animation flags, sound played into the
// log, and named blank placeholders for clips and sprites.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        internal readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.TryGetValue(name, out var value) && value;
        /// <summary>For the host: the names of the flags set so far.</summary>
        public IEnumerable<string> flagNames => flags.Keys;
    }

    public class AudioSource : Component
    {
        /// <summary>Writes the clip's name to the log.</summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }
}
