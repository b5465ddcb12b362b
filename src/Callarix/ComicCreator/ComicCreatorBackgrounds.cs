/*
 * Data asset holding a list of background entries, each with an id, iapId, image name and texture.
 */
using Callarix;
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.ComicCreator
{
    public class ComicCreatorBackgrounds : ScriptableObject
    {
        [System.Serializable]
        public struct BackgroundDef
        {
            public string id;
            public string iapId;
            public string imageName;
            public Texture2D texture;
        }

        public List<BackgroundDef> backgrounds;
    }
}
