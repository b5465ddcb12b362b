// Stand-in for UnityEngine.Audio.AudioMixer and AudioMixerGroup (Unity engine): exposed parameters are kept;
// a group asked for by name exists.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        private readonly Dictionary<string, AudioMixerGroup> groups = new Dictionary<string, AudioMixerGroup>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        // The blank mixer has one group for any path asked for, named after it.
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            string key = subPath ?? "";
            if (!groups.TryGetValue(key, out AudioMixerGroup group))
            {
                group = new AudioMixerGroup { name = key };
                groups[key] = group;
            }
            return new[] { group };
        }
    }

    public class AudioMixerGroup : Object
    {
    }
}
