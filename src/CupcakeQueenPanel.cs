/*
 * Plays a short character sequence over a panel. The character slides up, its "double" animation
 * is triggered and the onShowing callback runs once. The chosen particle effect plays, then the
 * character slides away and the panel closes. The waits add up to about 3.06 s from show to Close:
 * 0.5, 0.75, 1, 0.51 and 0.3 s.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class CupcakeQueenPanel : Panel
{  
    public enum ParticleType
    {
        Coin,
        BlindBox,
        None
    }

    [SerializeField, Header("Cupcake Queen Panel")]
    private Animator cupcakeQueen = default;
    [SerializeField]
    private ParticleSystem permaDoubleUpParticleCoin = default;
    [SerializeField]
    private ParticleSystem permaDoubleUpParticleBlindBox = default;

    private Action onAnimationShowing;
    private Action onAnimationComplete;
    private ParticleType particleTypeToPlay;

    public void ShowCupcakeQueen(Action onShowing, Action onComplete, ParticleType particleType)
    {
        this.onAnimationShowing = onShowing;
        // The completion callback is stored in the base panel's hideAction field.
        this.hideAction = onComplete;
        this.particleTypeToPlay = particleType;

        Show();
    }

    protected override void OnShow()
    {
        base.OnShow();

        StartCoroutine(ShowCupcakeQueen());
    }

    IEnumerator ShowCupcakeQueen()
    {
        cupcakeQueen.gameObject.SetActive(true);
        // The character starts below the view, and the entry tween raises it from a y of -10 to -3
        // in local space over 0.7 s.
        cupcakeQueen.transform.localPosition = new Vector3 (-5f, -10f, 5f);

        Hashtable args = new Hashtable();
        args.Add("position", new Vector3 (-5f, -3f, 5f));
        args.Add("islocal", true);
        args.Add("time", 0.7f);
        args.Add("easetype", "easeInOutSine");

        iTween.MoveTo(cupcakeQueen.gameObject, args);

        yield return new WaitForSeconds(0.5f);

        cupcakeQueen.SetTrigger("double");

        yield return new WaitForSeconds(0.75f);

        if(onAnimationShowing != null)
        {
            onAnimationShowing();
            onAnimationShowing = null;
        }

        // ParticleType.None matches no case, so no effect plays. A missing particle reference is
        // skipped as well.
        switch(particleTypeToPlay)
        {
            case ParticleType.Coin:
                if(permaDoubleUpParticleCoin != null)
                {
                    permaDoubleUpParticleCoin.Play();
                }
            break;
            case ParticleType.BlindBox:
                if(permaDoubleUpParticleBlindBox != null)
                {
                    permaDoubleUpParticleBlindBox.Play();
                }
            break;
        }

        yield return new WaitForSeconds(1f);

        args = new Hashtable();
        // No islocal is given here, so iTween treats this target as a world-space position.
        args.Add("position", new Vector3 (-5f, -10f, -5f));
        args.Add("time", 0.4f);
        args.Add("easetype", "easeInOutSine");

        iTween.MoveTo(cupcakeQueen.gameObject, args);

        // This is slightly longer than the 0.4 s tween, so the move finishes before the object is
        // deactivated.
        yield return new WaitForSeconds(0.51f);

        cupcakeQueen.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.3f);

        Close();
    }
}
