/*
 * Fades a three-band gradient sky from morning through noon and sunset to night while the jet
 * round runs, by setting the material colors _ColorTop, _ColorMid and _ColorBot. Each palette
 * array supplies the top, middle and bottom colors in indices 0 to 2. The timing matches
 * ScrollingBGUV: a change every changeTime seconds, each cross-fading over fadeDuration, and no
 * further change after night.
 */
using UnityEngine;

namespace Callarix.JetGame
{
    public class SkyChanger : MonoBehaviour
    {
        public Color[] morningSky;
        public Color[] noonSky;
        public Color[] sunsetSky;
        public Color[] nightSky;

        private int skyStep = 0;
        private Color startSkyTop;
        private Color startSkyMid;
        private Color startSkyBottom;

        private Color endSkyTop;
        private Color endSkyMid;
        private Color endSkyBottom;


        private Renderer skyRenderer;

        private float startTime;

        public JetGameController jetGameController;

        [SerializeField] private float fadeDuration = 1.0f;
        [SerializeField] private float changeTime = 11.5f; //time in seconds
        /// <summary>
        /// Starting at 1 means the start colors, still at their defaults, are never blended in
        /// before the first change.
        /// </summary>
        float lerpTime = 1;

        void Awake()
        {
            skyRenderer = GetComponent<Renderer>();

        }

        void Start()
        {
            endSkyTop= morningSky[0];
            endSkyMid = morningSky[1];
            endSkyBottom = morningSky[2];
            skyRenderer.material.SetColor("_ColorTop", endSkyTop);
            skyRenderer.material.SetColor("_ColorMid", endSkyMid);
            skyRenderer.material.SetColor("_ColorBot", endSkyBottom);

            startTime = Time.time;
        }

        void Update()
        {
            if (!jetGameController.IsGameRunning)
                return;

            // All three bands share one lerpTime, so they fade together. Halfway through a
            // one-second fade, each band is the midpoint of its old and new color.
            skyRenderer.material.SetColor("_ColorTop", Color.Lerp(startSkyTop, endSkyTop, lerpTime));
            skyRenderer.material.SetColor("_ColorMid", Color.Lerp(startSkyMid, endSkyMid, lerpTime));
            skyRenderer.material.SetColor("_ColorBot", Color.Lerp(startSkyBottom, endSkyBottom, lerpTime));

            if (lerpTime < 1)
            {
                // With fadeDuration 1 and frames at 60 fps, each step adds about 0.017.
                lerpTime += Time.deltaTime / fadeDuration;
            }

            if ((Time.time - startTime) >= changeTime )
            {
                ChangeSky();
                startTime = Time.time;
            }
        }

        private void ChangeSky()
        {
            skyStep++; //goes up  1 everyt ime change is called

            // Each case copies the previous targets into the start colors and resets lerpTime, so
            // a fade begins from the colors the last fade ended on.
            switch (skyStep)
            {
                case 1: //morning to noon
                    startSkyTop = endSkyTop;
                    startSkyMid = endSkyMid;
                    startSkyBottom = endSkyBottom;

                    endSkyTop = noonSky[0];
                    endSkyMid = noonSky[1];
                    endSkyBottom = noonSky[2];
                    lerpTime = 0;
                    break;
                case 2: //noon to evening
                    startSkyTop = endSkyTop;
                    startSkyMid = endSkyMid;
                    startSkyBottom = endSkyBottom;

                    endSkyTop = sunsetSky[0];
                    endSkyMid = sunsetSky[1];
                    endSkyBottom = sunsetSky[2];
                    lerpTime = 0;
                    break;
                case 3: //evening to night
                    startSkyTop = endSkyTop;
                    startSkyMid = endSkyMid;
                    startSkyBottom = endSkyBottom;

                    endSkyTop = nightSky[0];
                    endSkyMid = nightSky[1];
                    endSkyBottom = nightSky[2];
                    lerpTime = 0;
                    break;
               
            }
        }

    }
}
