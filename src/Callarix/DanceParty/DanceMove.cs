/*
 * Serializable record of one note: time, lane index, and anim, which defaults to -1.
 */
using System;

namespace Callarix.DanceParty
{
    [Serializable]
    public class DanceMove
    {
        public float time;
        public int track;
        public int anim = -1;
    }
}
