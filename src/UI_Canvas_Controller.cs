/*
 * Sends canvas-wide animation triggers to every Animator under this object. A quarter second after
 * Start, each of them receives CanvasFirstLoad. Only after that do re-enabling (CanvasActive) and
 * CloseAll (CloseMe) send anything.
 */
using UnityEngine;
using System.Collections;

public class UI_Canvas_Controller : MonoBehaviour
{
    private bool finishLoading = false;
    private bool canvasLoad = false;

    void Start()
    {
        StartCoroutine(FirstLoad());
    }

    IEnumerator FirstLoad()
    {
        yield return new WaitForSeconds(0.25f);
        Animator[] animators = GetComponentsInChildren<Animator>();

        foreach (Animator animator in animators)
        {
            animator.SetTrigger("CanvasFirstLoad");
        }
        finishLoading = true;
    }

    /// <summary>
    /// The first OnEnable runs before Start's coroutine finishes, so it sends nothing; later
    /// enables replay the active animation.
    /// </summary>
    void OnEnable()
    {
        if (finishLoading == true)
        {
            Animator[] animators = GetComponentsInChildren<Animator>();
            foreach (Animator animator in animators)
            {
                animator.SetTrigger("CanvasActive");
            }
        }
    }

    public void CloseAll()
    {
        if (finishLoading == true)
        {
            Animator[] animators = GetComponentsInChildren<Animator>();
            foreach (Animator animator in animators)
            {
                animator.SetTrigger("CloseMe");
            }
        }
    }

}
