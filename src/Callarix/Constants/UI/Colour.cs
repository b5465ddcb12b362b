/*
 * Turns a six-digit hex string into an opaque Unity colour.
 */
using UnityEngine;
using System.Globalization;

namespace Callarix.Constants.UI
{
    public class Colour
    {
        /// <summary>
        /// Reads fixed pairs at offsets 0, 2 and 4, so a leading '#' or fewer than six characters
        /// throws. For example, "FF8000" gives 255, 128, 0 with alpha 255, which is about (1, 0.5,
        /// 0) as a Color.
        /// </summary>
        public static Color ParseColor(string color)
        {
            byte r = byte.Parse(color.Substring(0, 2),
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite
                | NumberStyles.AllowHexSpecifier);
            byte g = byte.Parse(color.Substring(2, 2),
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite
                | NumberStyles.AllowHexSpecifier);
            byte b = byte.Parse(color.Substring(4, 2),
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite
                | NumberStyles.AllowHexSpecifier);
            
            Color32 c = new Color32(r, g, b, 0xFF);
            
            return c;
        }
    }
}
