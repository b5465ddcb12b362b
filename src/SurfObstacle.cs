/*
 * An obstacle inside a surf segment. It ends the game when it meets the player while moving, and
 * it reports its own finish to the parent segment when it reaches the bounds trigger. OnEnable
 * restores initialScale so a reused obstacle starts at that scale.
 */
using DG.Tweening;
using UnityEngine;

public class SurfObstacle : SurfObject
{
    void OnEnable()
    {
        // reset scale
        transform.localScale = initialScale;
    }

    protected override void OnTriggerEnter(Collider collision)
    {
        if (collision.CompareTag("Player") && isMoving)
        {
            Callarix.Surfing.SurfGameController.Instance.EndGame();
			TorvaRa.MKAudioManager.Play (collideSound);

            var animators = collision.gameObject.GetComponentsInChildren<Animator>();
            var collider = collision.gameObject.GetComponentInChildren<Collider>();
            // Disabling the player's first child collider keeps further obstacles from triggering
            // on it after the crash.
            collider.enabled = false;
            foreach (var anim in animators) {
                anim.SetTrigger("Crash");
            }

            CleanUp();
        }
        else if (collision.CompareTag ("Bounds")) {
            isMoving = false;
            transform.parent.GetComponent<SurfSegment>().OnChildFinished();
            CleanUp();
        }
    }
}
