/*
 * Drives one rhythm button: a pulse that grows the button and flashes its timing circle, a press
 * effect, and reveal or hide scaling. Each round the controller calls ResetCircle to pass the
 * button's index and pulse length and sets buttonCallback, which ButtonTouched calls with that
 * index. Fades run through iTween ValueTo tweens that call the update methods below by name, so
 * those method names have to match the strings.
 */
using UnityEngine;
using System.Collections;

public class RhythmButton : MonoBehaviour
{

    [SerializeField]
    UnityEngine.UI.Button touchButton;

    [SerializeField]
    UnityEngine.UI.Image timingCircle;

    [SerializeField]
    UnityEngine.UI.Image pressedSprite;

    [SerializeField]
    Sprite incorrectSprite;

    [SerializeField]
    AudioClip popSound;

    [SerializeField]
    AudioClip pulseSound;

    int buttonIndex;
    float pulseTime;

    /// <summary>
    /// Called on each touch with this button's index and pulse sound; it is assigned by the
    /// controller each round.
    /// </summary>
    public ButtonComplete buttonCallback;

    // Use this for initialization
    void Start()
    {
        // The pressed overlay stays hidden until a press shows it.
        pressedSprite.transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ResetCircle(int buttonIndex, float pulseTime)
    {
        this.buttonIndex = buttonIndex;
        this.pulseTime = pulseTime;
        pressedSprite.transform.localScale = Vector3.zero;
        touchButton.enabled = true;

    }
    public IEnumerator PulseCircle(bool playSound=true)
    {
        // Stops this button's running circle fade, named after the object, so a new pulse does not
        // fight the old one.
        iTween.StopByName(this.name + "Pulse");

        if(playSound)
        AudioController.Instance.PlayOneShotClip(pulseSound);
        yield return new WaitForEndOfFrame();
        // First half scales to 1.2 and fades the circle in over pulseTime / 2, and the second half
        // reverses it; pulseTime 1 gives 0.5 seconds up and 0.5 down.
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", pulseTime / 2, "easetype", iTween.EaseType.easeInCubic));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", pulseTime / 2, "name", this.name + "Pulse", "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateButtonColourCallBack", "easetype", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(pulseTime / 2);
        yield return new WaitForEndOfFrame();
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one, "time", pulseTime / 2, "easetype", iTween.EaseType.easeOutCubic));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", pulseTime / 2, "name", this.name + "Pulse", "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateButtonColourCallBack", "easetype", iTween.EaseType.easeOutCubic));
        yield return new WaitForSeconds(pulseTime / 2);
        yield return new WaitForEndOfFrame();
        // Snaps scale to 1 and circle alpha to 0 at the end, whatever the tweens left.
        this.gameObject.transform.localScale = Vector3.one;
        timingCircle.color = new Color(timingCircle.color.r, timingCircle.color.g, timingCircle.color.b, 0);

    }
    void tweenOnUpdateButtonColourCallBack(float newValue)
    {
        timingCircle.color = new Color(timingCircle.color.r, timingCircle.color.g, timingCircle.color.b, newValue);
    }
    public void Reveal()
    {
        AudioController.Instance.PlayOneShotClip(popSound);
        iTween.ScaleTo(this.gameObject, Vector3.one, 0.3f);
    }
    public void Hide()
    {
        iTween.ScaleTo(this.gameObject, Vector3.zero, 0.3f);
    }

    public void ButtonTouched()
    {
        // The callback runs first so the controller judges the press before the effects start.
        buttonCallback(buttonIndex,pulseSound);
        StartCoroutine(ShowPressPulse());
        // No pulse sound here; the controller plays it only for a correct press.
        StartCoroutine(PulseCircle(false));



    }

    IEnumerator ShowPressPulse()
    {
        pressedSprite.transform.localScale = Vector3.zero;
        pressedSprite.color = new Color(pressedSprite.color.r, pressedSprite.color.g, pressedSprite.color.b, 1);
        yield return new WaitForEndOfFrame();
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", pulseTime / 2, "easetype", iTween.EaseType.easeInCubic));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", pulseTime / 2, "name", this.name + "Pulse", "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateButtonColourCallBack", "easetype", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(pulseTime / 2);
        yield return new WaitForEndOfFrame();
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one, "time", pulseTime / 2, "easetype", iTween.EaseType.easeOutCubic));
        // In the second half the overlay grows to 1.5 and fades out over 0.5 seconds, then
        // collapses to zero.
        iTween.ScaleTo(pressedSprite.gameObject, new Vector3(1.5f,1.5f,1.5f), 0.5f);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.5f, "name", this.name + "Pulse", "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdatePulseCallBack", "easetype", iTween.EaseType.easeOutCubic));
        yield return new WaitForSeconds(0.5f);
       
            pressedSprite.transform.localScale = Vector3.zero;

    }
    void tweenOnUpdatePulseCallBack(float newValue)
    {
        pressedSprite.color = new Color(pressedSprite.color.r, pressedSprite.color.g, pressedSprite.color.b, newValue);
    }

    /// <summary>
    /// Signature matched by the controller's ButtonCompleted.
    /// </summary>
    public delegate void ButtonComplete(int index, AudioClip buttonSound);
}
