/*
 * Shows the texture at the given index of images on this object's renderer material; the index
 * must lie within images.
 */
using UnityEngine;

namespace Callarix.HomeWares
{
    public class Banner : MonoBehaviour
    {
        private int _group;

        public Texture2D[] images;

        public void SetGroup(int group)
        {
            _group = group;
            Material mat = GetComponent<Renderer>().material;
            mat.mainTexture = images[group];
        }
    }
}
