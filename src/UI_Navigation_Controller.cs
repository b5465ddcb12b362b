/*
 * Handles a navigation button. A click plays the ClickButton animation and waits for the clicked
 * clip's length. It then activates up to three target objects and deactivates up to three current
 * ones, skipping null references. canInteract blocks further clicks until the switch finishes.
 */
using Callarix;
using System.Collections;
using UnityEngine;

public class UI_Navigation_Controller : MonoBehaviour
{
    public GameObject sceneToNav;
    public GameObject sceneTwoNav;
    public GameObject sceneThreeNav;
    public GameObject sceneCurrent;
    public GameObject sceneParent;
    public GameObject sceneParentTwo;
    public AnimationClip animClip_Clicked;

    [SerializeField]
    private Animator animator;

    private bool waiting = false;
    private bool canInteract = true;

    void Awake()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
    }

    /// <summary>
    /// A click made while inactive, or a wait cut short by deactivation, leaves waiting set;
    /// re-enabling then clears it and allows clicks again.
    /// </summary>
    void OnEnable()
    {
        if (waiting == true)
        {
            canInteract = true;
        }

        waiting = false;
    }

    public void UIButtonClicked()
    {
        if (canInteract == false) { return; }

        canInteract = false;
        animator.SetTrigger("ClickButton");

        // Coroutines cannot start on an inactive object, so here the click is only recorded and no
        // scene switch happens.
        if (this.gameObject.activeInHierarchy == true)
        {
            StartCoroutine(WaitForClick());
        }
        else
        {
            waiting = true;
        }
    }

    public void UICloseAnimation()
    {
        animator.SetTrigger("CloseMe");
    }

    IEnumerator WaitForClick()
    {
        float waitTime = animClip_Clicked.length;
        waiting = true;
        yield return new WaitForSeconds(waitTime);
        waiting = false;

        if (sceneToNav != null)
        {
            sceneToNav.SetActive(true);
        }

        if (sceneTwoNav != null)
        {
            sceneTwoNav.SetActive(true);
        }

        if (sceneThreeNav != null)
        {
            sceneThreeNav.SetActive(true);
        }

        if (sceneCurrent != null)
        {
            sceneCurrent.SetActive(false);
        }

        if (sceneParent != null)
        {
            sceneParent.SetActive(false);
        }

        if (sceneParentTwo != null)
        {
            sceneParentTwo.SetActive(false);
        }

        canInteract = true;
    }
}
