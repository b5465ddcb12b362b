/*
 * A touch marker that starts at zero scale, grows to 0.6 over 0.3 s with ease-out, and destroys
 * itself at 0.31 s, just after the tween ends.
 */
using UnityEngine;

public class HubTouchIndicator : MonoBehaviour
{
    private void Awake()
    {
        transform.localScale = Vector3.zero;
    }

    private void Start()
    {
        StartCoroutine(ScaleIndicator());
    }

    private System.Collections.IEnumerator ScaleIndicator()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(.6f, .6f, .6f), "time", .3f, "easetype", iTween.EaseType.easeOutQuad));
        yield return new WaitForSeconds(.31f);
        Destroy(gameObject);
    }
}
