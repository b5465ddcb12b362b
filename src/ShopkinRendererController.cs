/*
 * Shows one character at a time under a parent transform, drawn by a separate camera. Each
 * character is loaded from Resources under "RenderCallarix/" plus its enum name, then kept as a
 * child whose name is that enum name. SetCharacter matches children by that name to reuse or hide
 * them, and loads the character only when it is missing. The last shown character's Animator is
 * stored so that the Play methods can fire triggers on it. Animators run on unscaled time, so they
 * keep moving when Time.timeScale is zero.
 */
using System;
using UnityEngine;

public class ShopkinRendererController : MonoBehaviour
{
    /// <summary>
    /// Each name other than NONE must match a prefab name under Resources/RenderCallarix, and it
    /// must match a child's name for SetCharacter to reuse it. Values are implicit, so inserting an
    /// entry shifts the numbers of every later one.
    /// </summary>
    public enum RendererCharacter
    {
        NONE = 0,
        AppleBlossom,
        BrendaBlender,
        Bubbleisha,
        Bubbles,
        BunBunSlipper,
        CandyApple,
        CandyKisses,
        CasperCap,
        CheekyChocolate,
        CheeseLouise,
        CupcakeChic,
        CupcakeQueen,
        DLishDonut,
        Donatina,
        FairyCrumbs,
        Heels,
        IceCreamDream,
        Jessicake,
        LeQuorice,
        LolliPoppins,
        LippyLips,
        MaccaRon,
        MaKettle,
        MaryMeringue,
        MilkBud,
        MinnieMintie,
        MobileMary,
        Poppette,
        PoppyCorn,
        Pretzelle,
        RainbowBite,
        SodaPops,
        SuzieSundae,
        ToastieBread,
        WaffleSue,
        Wishes,
        PennyPencil,
        RainbowKate,
        MelTMoment,
        IcecreamKate,
        RoyalCupcake,
        SprinkleLeeCake,
        PamCake,
        PeppaMintChef,
        Kirstea,
        TaraTiara,
        GigiGift,
        GoogyEgg,
        RosieBloom,
        Pirouetta,
        MacyMacaron,
        LippyLulu,
        Pumpkinella,
        SammySantaHat,
        Pupkin_WS,
        Coralee,
        SueSundae,
        Spike,
        JessJet,
        BuddyBone,
        LolitaPops,
    }

    private static ShopkinRendererController _instance;
    public static ShopkinRendererController Instance
    {
        get
        {
            if (_instance == null)
            {
                // The scene is searched only while nothing is cached, and the result is null if no
                // controller exists.
                _instance = MonoBehaviour.FindObjectOfType<ShopkinRendererController>();
            }
            return _instance;
        }
    }
    [SerializeField]
    private GameObject renderCamera;
    [SerializeField]
    private Transform renderParent;

    Animator selectedCharAnimator;

    [ContextMenu("Check Callarix names (make take a minute)")]
    protected void CheckShopkinNames()
    {
        // The logged count includes NONE, which the loop skips.
        Debug.Log("Checking " + Enum.GetValues(typeof(RendererCharacter)).Length + " render callarix >>>");
        foreach (RendererCharacter sk in System.Enum.GetValues(typeof(RendererCharacter)))
        {
            if (sk == RendererCharacter.NONE) continue;

            // Each name is loaded in full, which is why this is slow. A null result means no
            // prefab has that exact name.
            if (Resources.Load<GameObject>("RenderCallarix/" + sk.ToString()) == null)
            {
                Debug.LogError( "Shopkin name " + sk.ToString() + " not found");
            }
        }
        Debug.Log("<<< Checking complete >>>");
    }

    // Use this for initialization
    void Start()
    {
        // Poppette is loaded ahead of time, but the camera is not turned on. The child stays
        // active until a later SetCharacter call hides it.
        GameObject pop = Resources.Load<GameObject>("RenderCallarix/Poppette");
        GameObject newOb = GameObject.Instantiate<GameObject>(pop);
        newOb.transform.SetParent(renderParent);
        newOb.SetActive(true);
        // Removing Unity's "(Clone)" suffix leaves the plain enum name, which is what SetCharacter
        // compares children against.
        newOb.name = newOb.name.Replace("(Clone)", string.Empty);

        // SetParent keeps the world position by default, so the prefab's local scale and position
        // are copied back after parenting.
        newOb.transform.localScale = pop.transform.localScale;
        newOb.transform.localPosition = pop.transform.localPosition;
        selectedCharAnimator = newOb.GetComponent<Animator>();
        // Unscaled time lets the animations keep playing while the game is paused.
        selectedCharAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
    }

    public void SetCharacter(RendererCharacter character)
    {
        //if character none, hide
        if (character == RendererCharacter.NONE)
        {
            // selectedCharAnimator keeps its old value here, so the Play methods can still fire
            // triggers on the hidden character.
            renderCamera.SetActive(false);

            foreach (Transform child in renderParent)
            {
                child.gameObject.SetActive(false);
            }
            return;
        }
        else //show
        {
            renderCamera.SetActive(true);
        }
        //look to see if we need to load the specified shopkin
        bool foundIt = false;
        // All children are visited, so every other character is hidden even after a match is
        // found. Characters are never destroyed; hidden ones are reused later.
        foreach (Transform child in renderParent)
        {
            //if this is not our guy, uuuh, don't let us see him
            if (child.name != character.ToString())
            {
                child.gameObject.SetActive(false);
            }
            else //Found it and set it
            {
                foundIt = true;
                child.gameObject.SetActive(true);
                selectedCharAnimator = child.GetComponent<Animator>();
            }
        }

        //if we did not find it, create it
        if (!foundIt && character != RendererCharacter.NONE)
        {
            // Only a character not already under renderParent is loaded, so each one is
            // instantiated at most once. For example, calling SetCharacter(Bubbles) twice loads
            // Bubbles once and reuses it the second time.
            GameObject shopkin = Resources.Load<GameObject>("RenderCallarix/" + character.ToString());
            GameObject newOb = GameObject.Instantiate<GameObject>(shopkin);
            newOb.transform.SetParent(renderParent);
            newOb.SetActive(true);
            newOb.name = newOb.name.Replace("(Clone)", string.Empty);

            newOb.transform.localScale = shopkin.transform.localScale;
            newOb.transform.localPosition = shopkin.transform.localPosition;
            selectedCharAnimator = newOb.GetComponent<Animator>();
            selectedCharAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;

        }
    }

    public void PlayIdle()
    {
        if (selectedCharAnimator != null)
        {
            // The trigger stays set until a transition in the Animator consumes it.
            selectedCharAnimator.SetTrigger("Idle");
        }
    }

    public void PlayCelebration()
    {
        if (selectedCharAnimator != null)
        {
            selectedCharAnimator.SetTrigger("Celebrate");
        }
    }

    public void PlayShortCelebration()
    {
        if (selectedCharAnimator != null)
        {
            selectedCharAnimator.SetTrigger("CelebrateShort");
        }
    }
}
