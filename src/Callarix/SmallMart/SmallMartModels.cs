/*
 * Serializable data holders. ObralioInitMove stores a source position, a target position and a
 * move time, and ObralioEffects pairs a visual effect object with an audio clip.
 */
using System;
using UnityEngine;

namespace Callarix.SmallMart
{
    [Serializable]
    public class ObralioInitMove
    {
        public Vector3 sourcePos;
        public Vector3 targetPos;
        public float moveTime;
    }

    [Serializable]
    public class ObralioEffects
    {
        public GameObject visualEffect;
        public AudioClip audioEffect;
    }
}
