/*
 * Previews one creature at a time from a serialized list of objects and steps through its
 * animations. Start and NextPetkin both hide every entry, show only the one at currentPetkin and
 * cache that object's Animator; NextAnim then drives that cached Animator, so it relies on Start
 * having run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationTester : MonoBehaviour 
{
    [SerializeField]
    private GameObject[] petkins;

    [SerializeField]
    private Text animName;

    private Animator petkinAnimator;

    private int currentPetkin;

    private void Start()
    {
        foreach(GameObject petkin in petkins)
        {
            petkin.SetActive(false);
        }
        // currentPetkin starts at 0, so the first entry is shown; petkins must hold at least one
        // object or this index fails.
        petkins[currentPetkin].SetActive(true);
        petkinAnimator = petkins[currentPetkin].GetComponent<Animator>();
    }

    public void NextPetkin()
    {
        currentPetkin++;
        // Wraps to the first entry after the last, e.g. with 3 entries the index goes 0, 1, 2, 0.
        if(currentPetkin == petkins.Length)
        {
            currentPetkin = 0;
        }

        foreach (GameObject petkin in petkins)
        {
            petkin.SetActive(false);
        }
        petkins[currentPetkin].SetActive(true);
        petkinAnimator = petkins[currentPetkin].GetComponent<Animator>();
    }

    public void NextAnim()
    {
        // Fires the controller's "Next" trigger on the shown creature, then logs the layer-0 state
        // hash and clip info for inspection.
        petkinAnimator.SetTrigger("Next");
        Debug.Log(petkinAnimator.GetCurrentAnimatorStateInfo(0).fullPathHash.ToString());
        Debug.Log(petkinAnimator.GetCurrentAnimatorClipInfo(0).ToString());
    }
}
