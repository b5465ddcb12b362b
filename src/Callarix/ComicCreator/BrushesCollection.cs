/*
 * Data asset that groups brushes under one id and iapId; each brush has an effect, a button sprite
 * and an always-unlocked flag.
 */
using UnityEngine;
using System;

namespace Callarix.ComicCreator
{
    public class BrushesCollection : ScriptableObject
    {
        [Serializable]
        public struct BrushDef
        {
            public string id;
            public GameObject effect;
            public Sprite buttonImage;
            public bool alwaysUnlocked;
        }

        public string id;
		public string iapId;
        public BrushDef[] brushes;
    }
}
