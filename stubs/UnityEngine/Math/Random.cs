// Stand-in for UnityEngine.Random (Unity engine): one seedable System.Random behind Unity's calls.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static int _seed = Environment.TickCount;
        static System.Random _rng = new System.Random(_seed);

        /// <summary>
        /// A given seed gives System.Random's sequence here, not the numbers Unity draws for that
        /// seed.
        /// </summary>
        public static void InitState(int seed)
        {
            _seed = seed;
            _rng = new System.Random(seed);
        }

        [Obsolete("Use Random.InitState.")]
        public static int seed
        {
            get => _seed;
            set => InitState(value);
        }

        // Integers: max is exclusive (min when max <= min).
        public static int Range(int min, int max) => max <= min ? min : _rng.Next(min, max);

        // Floats: both ends inclusive.
        public static float Range(float min, float max) => min + (max - min) * value;

        public static float value => (float)(_rng.Next(0, (1 << 24) + 1)) / (1 << 24);

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }
    }
}
