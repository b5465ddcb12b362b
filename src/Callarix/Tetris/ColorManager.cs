/*
 * The luggage colours. Each theme has its own palette, and the chosen theme gives one random
 * colour per piece.
 */
using UnityEngine;

namespace Callarix.Tetris
{
    public class ColorManager : MonoBehaviour
    {
        [SerializeField] private ColorTheme colorTheme = ColorTheme.PASTEL;

        [SerializeField] private Color[] pastelColors =
        {
            new Color(1f, 0.7f, 0.75f), new Color(0.7f, 0.85f, 1f), new Color(0.75f, 1f, 0.75f),
            new Color(1f, 0.95f, 0.65f), new Color(0.85f, 0.75f, 1f)
        };

        [SerializeField] private Color[] gramColors =
        {
            new Color(0.95f, 0.3f, 0.55f), new Color(0.2f, 0.6f, 0.95f), new Color(0.3f, 0.8f, 0.4f),
            new Color(1f, 0.8f, 0.1f), new Color(0.6f, 0.3f, 0.9f)
        };

        /// <summary>
        /// A random colour of the current theme; white when the theme's palette is empty.
        /// </summary>
        public Color TurnRandomColorFromTheme()
        {
            Color[] palette = colorTheme == ColorTheme.GRAM ? gramColors : pastelColors;
            if (palette == null || palette.Length == 0)
                return Color.white;
            return palette[Random.Range(0, palette.Length)];
        }
    }
}
