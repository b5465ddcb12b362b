/*
 * HUD widget for a minigame's score and countdown; each setter returns without effect when its
 * serialized references are not assigned.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ScoreAndTimerUI : MonoBehaviour
{

    [SerializeField]
    private Image timerFillImage;
    [SerializeField]
    private GameObject arrow;
    [SerializeField]
    private Animator timerAnimator;
    [SerializeField]
    private Animator timerBackgroundAnimator;

    [SerializeField]
    [HeaderAttribute("Score")]
    private TextMeshProUGUI scoreTextNormal;

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public void SetFill(float fill)
    {
        if (timerFillImage == null || arrow == null) return;

        timerFillImage.fillAmount = fill;
        // The arrow turns a full circle as fill goes from 0 to 1, offset by 90 degrees: fill 0
        // gives 90 and fill 0.25 gives 180.
        arrow.transform.rotation = Quaternion.Euler(0, 0, fill * 360 + 90);
    }

    public void SetScore(int score)
    {
        if (scoreTextNormal == null) return;

        scoreTextNormal.text = "" + score;
    }

    public bool IsPulsing()
    {
        if (!timerAnimator)
        {
            return false;
        }

        // Reads the flag from the timer animator only, though SetIsPulsing sets it on both
        // animators.
        return timerAnimator.GetBool("IsPulsing");
    }


    public void SetIsPulsing(bool isPulsing)
    {
        if (timerAnimator == null || timerBackgroundAnimator == null) return;

        timerAnimator.SetBool("IsPulsing", isPulsing);
        timerBackgroundAnimator.SetBool("IsPulsing", isPulsing);
    }
}
