// Stand-in for UnityEngine.AnimationCurve and Keyframe (Unity engine): keys sorted by time.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [System.Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> _keys = new List<Keyframe>();

        public AnimationCurve() { }

        // A copy of the keys, as Unity gives.
        public Keyframe[] keys
        {
            get => _keys.ToArray();
            set
            {
                _keys.Clear();
                if (value != null) foreach (Keyframe k in value) AddKey(k);
            }
        }

        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));

        // Inserts in time order; a key at a time already taken is refused with -1.
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < _keys.Count && _keys[i].time < key.time) i++;
            if (i < _keys.Count && _keys[i].time == key.time) return -1;
            _keys.Insert(i, key);
            return i;
        }

        public void RemoveKey(int index) => _keys.RemoveAt(index);
    }
}
