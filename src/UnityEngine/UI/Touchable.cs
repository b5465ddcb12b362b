/*
 * An invisible UI Graphic: it builds an empty mesh yet reports every raycast as a hit, so it
 * receives pointer events without drawing anything.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class Touchable : Graphic
    {



        public Touchable()
        {
        }

        public override bool Raycast(Vector2 sp, Camera eventCamera)
        {
            return true;
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }

    }

}
