/*
 * Scrolls a background texture sideways. While the jet round runs, it also steps the tint through
 * tintColors every changeTime seconds with a short cross-fade. Start shows tintColors[0] at once;
 * ChangeBuildings moves to entries 1, 2 and 3 in turn, then makes no further change.
 */
using UnityEngine;

namespace Callarix.JetGame
{

    public class ScrollingBGUV : MonoBehaviour
    {
        public float scrollSpeed;
        private Renderer buildingRenderer;
        private float startTime;
        private int colorStep = 0;
        public Color[] tintColors;
        private Color startColor;
        private Color endColor;
        public JetGameController jetGameController;


        [SerializeField] private float fadeDuration = 1.0f;
        [SerializeField] private float changeTime = 11.5f; //time in seconds
        /// <summary>
        /// Starts at 1, so the first frames show endColor in full before any change.
        /// </summary>
        float lerpTime = 1;

        void Awake()
        {
            buildingRenderer = GetComponent<Renderer>();


        }

        void Start()
        {

            endColor = tintColors[0];
            buildingRenderer.material.SetColor("_Color", endColor);
            startTime = Time.time;
        }

        void Update()
        {
            if (!jetGameController.IsGameRunning)
                return;

            // The offset comes from total elapsed time rather than an accumulated value:
            // scrollSpeed 0.1 at 30 seconds gives 3.
            float offset = Time.time * scrollSpeed;
            buildingRenderer.material.SetTextureOffset("_MainTex", new Vector2(offset, -0.01f));

            buildingRenderer.material.SetColor("_Color", Color.Lerp(startColor, endColor, lerpTime));
            if (lerpTime < 1)
            {
                // Color.Lerp clamps t at 1, so overshooting on the last frame of a fade has no
                // effect.
                lerpTime += Time.deltaTime / fadeDuration;
            }

            // startTime is set in Start and reset here. With a changeTime of 11.5 the changes come
            // about 11.5, 23 and 34.5 seconds in, counting any time the round was not running.
            if ((Time.time - startTime) >= changeTime)
            {
                ChangeBuildings();
                startTime = Time.time;
            }
        }

        private void ChangeBuildings()
        {
            colorStep++; //goes up  1 everyt ime change is called

            switch (colorStep)
            {
                case 1: //morning to noon
                    startColor = endColor;
                    endColor = tintColors[colorStep];
                    lerpTime = 0;
                    break;
                case 2: //noon to evening
                    startColor = endColor;
                    endColor = tintColors[colorStep];
                    lerpTime = 0;
                    break;
                case 3: //evening to night
                    startColor = endColor;
                    endColor = tintColors[colorStep];
                    lerpTime = 0;
                    break;

            }
        }

    }
}
