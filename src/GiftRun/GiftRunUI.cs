/*
 * The Gift Run's own controls in the in-game HUD: a left and a right tap prompt, the run time, and
 * a word of feedback under each side. Once the steps start, the prompts light in turn, one step
 * time each, to show the pace; a tap lights the other side next and clears the old feedback, and
 * the controller then grades the tap as perfect, too fast (a miss) or too slow.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

namespace GiftRun
{
    public class GiftRunUI : InGameUI
    {
        private static GiftRunUI instance;

        /// <summary>
        /// Found lazily on first access and cached; null if no GiftRunUI is in the scene.
        /// </summary>
        public static GiftRunUI Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<GiftRunUI>();
                }
                return instance;
            }
        }

        [SerializeField] private GameObject leftPrompt;
        [SerializeField] private GameObject rightPrompt;
        [SerializeField] private TMP_Text timeText;
        [SerializeField] private TMP_Text leftFeedback;
        [SerializeField] private TMP_Text rightFeedback;
        [SerializeField] private string perfectText = "Perfect!";

        private float stepTime = 1f;
        private bool stepping;
        private bool nextLeft;
        private float sinceSwitch;

        private void Awake()
        {
            instance = this;
        }

        public void SetSpeed(float stepTime)
        {
            this.stepTime = stepTime;
        }

        public void StartSteps()
        {
            stepping = true;
            ShowPrompt(true);
        }

        private void Update()
        {
            if (!stepping) return;
            sinceSwitch += Time.deltaTime;
            if (sinceSwitch >= stepTime) ShowPrompt(!nextLeft);
        }

        public void Tap(bool left)
        {
            ShowFeedback(leftFeedback, null);
            ShowFeedback(rightFeedback, null);
            ShowPrompt(!left);
        }

        /// <summary>
        /// Shows the run time in whole seconds, the unit the score counts down in.
        /// </summary>
        public void UpdateTime(float seconds)
        {
            timeText.text = Mathf.FloorToInt(seconds).ToString();
        }

        public void HitPerfect(bool left)
        {
            ShowFeedback(left ? leftFeedback : rightFeedback, perfectText);
        }

        public void MissHit(bool left)
        {
            ShowFeedback(left ? leftFeedback : rightFeedback, ScriptLocalization.GiftRun.TooFast);
        }

        public void FasterHit(bool left)
        {
            ShowFeedback(left ? leftFeedback : rightFeedback, ScriptLocalization.GiftRun.TooSlow);
        }

        private void ShowPrompt(bool left)
        {
            nextLeft = left;
            sinceSwitch = 0f;
            leftPrompt.SetActive(left);
            rightPrompt.SetActive(!left);
        }

        // Null text hides the feedback.
        private void ShowFeedback(TMP_Text feedback, string text)
        {
            feedback.text = text;
            feedback.gameObject.SetActive(text != null);
        }
    }
}
