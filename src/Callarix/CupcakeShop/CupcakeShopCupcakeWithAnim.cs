/*
 * Drives the frosting step on one cupcake. The animator is started once and frozen, then runs only
 * while the player holds a press and freezes again on release, so the frosting advances with hold
 * time. On each press it reads the chosen frosting from the shared controller's cupcake manager
 * and applies the matching texture, splatter tint and trail texture before resuming. Update
 * derives canAnimate every frame from frostingStopped and the current state; SetState and
 * StopFrosting change those inputs. Once toppingsDecorated is true, Update asks the shared state
 * controller to advance, a single time, guarded by the cupcakeComplete latch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PigeonCoopToolkit.Effects.Trails;

namespace Callarix.CupcakeShop
{
    public class CupcakeShopCupcakeWithAnim : MonoBehaviour 
    {

        public enum CupcakeState
        {
            FROST_CAKE , ADD_TOPPINGS
        }

        [SerializeField]
        private Animator cupcakeAnimator;

        [SerializeField]
        private Collider cupcakeCollider;

        [SerializeField]
        private Renderer frostingRenderer;

        [SerializeField]
        private SmokePlume frostingParticle;

        /// <summary>
        /// Starts black; each press overwrites it, and black after a press means the lookup fell to
        /// its default case.
        /// </summary>
        private Color frostingColor = Color.black;

        /// <summary>
        /// Inspector-editable RGBA tints in the 0–1 range, used as splatter start colours. They are
        /// separate from the preview colours in the manager, so the two can differ.
        /// </summary>
        [SerializeField]
        private Color magenta = new Color(1.0f, 0.114f, 0.8f, 1.0f);

        [SerializeField]
        private Color lightPink = new Color(1.0f, 0.57f, 0.79f, 1.0f);

        [SerializeField]
        private Color blue = new Color(0.31f, 0.6f, 1.0f, 1.0f);

        [SerializeField]
        private Color green = new Color(0.086f, 0.831f, 0.305f, 1.0f);

        [SerializeField]
        private Color purple = new Color(0.75f, 0.16f, 0.87f, 1.0f);

        [SerializeField]
        private Color orange = new Color(1.0f, 0.54f, 0.0f, 1.0f);

        [SerializeField]
        private Color yellow = new Color(0.91f, 0.815f, 0.133f, 1.0f);

        /// <summary>
        /// A pair of textures per frosting: the plain one goes to the frosting renderer, the
        /// particle one to the trail material.
        /// </summary>
        [SerializeField]
        private Texture magentaTexture;

        [SerializeField]
        private Texture magentaParticleTexture;

        [SerializeField]
        private Texture pinkTexture;

        [SerializeField]
        private Texture pinkParticleTexture;

        [SerializeField]
        private Texture blueTexture;

        [SerializeField]
        private Texture blueParticleTexture;

        [SerializeField]
        private Texture greenTexture;

        [SerializeField]
        private Texture greenParticleTexture;

        [SerializeField]
        private Texture purpleTexture;

        [SerializeField]
        private Texture purpleParticleTexture;

        [SerializeField]
        private Texture orangeTexture;

        [SerializeField]
        private Texture orangeParticleTexture;

        [SerializeField]
        private Texture yellowTexture;

        [SerializeField]
        private Texture yellowParticleTexture;

        [SerializeField]
        private ParticleSystem splatterParticle;

        [SerializeField]
        private ParticleSystem splatterParticle2;

        /// <summary>
        /// Cleared by Start and ReInitialize; when it is true, Update advances the game state once.
        /// </summary>
        private bool toppingsDecorated = false;

        /// <summary>
        /// Recomputed in every Update; it gates both the press and the release handlers.
        /// </summary>
        private bool canAnimate = false;

        /// <summary>
        /// Set by StopFrosting to lock out further frosting until SetState clears it.
        /// </summary>
        private bool frostingStopped = false;

        private bool hasStartedAnimation = false;

        private Transform topingsTrans;

        private Dictionary<string, CupcakeShopToppings> toppings;

        /// <summary>
        /// Latch that limits NextState to one call; ReInitialize doesn't reset it.
        /// </summary>
        private bool cupcakeComplete;

        private CupcakeState currentState;

        public void Start ()
        {
            toppingsDecorated = false;
            StartCoroutine(InitializeFrosting());
        }

        /// <summary>
        /// Fires "Use", then after 0.5 s sets speed to 0. The cupcake stays frozen at that frame
        /// until a press sets the speed back to 1.
        /// </summary>
        IEnumerator InitializeFrosting()
        {
            cupcakeAnimator.SetTrigger("Use");
            yield return new WaitForSeconds(0.5f);
            cupcakeAnimator.speed = 0;
        }

        /// <summary>
        /// Changing state also clears frostingStopped, so the next Update re-enables input.
        /// </summary>
        public void SetState(CupcakeState newState)
        {
            currentState = newState;
            frostingStopped = false;
        }

        public void OnObjectClicked()
        {

            Debug.Log("On Object Clicked");
            // Every visual is refreshed on each press, so a frosting changed between presses takes
            // effect on the next press.
            if (canAnimate)
            {
                frostingColor = GetFrostingColor();
                // "_Diffuse" and "_MainTex" must match property names in the shaders these
                // materials use.
                frostingRenderer.material.SetTexture("_Diffuse", GetFrostingTexture());
                // Both splatter systems get the same tint as the frosting.
                splatterParticle.startColor = frostingColor;
                splatterParticle2.startColor = frostingColor;
                frostingParticle.TrailData.TrailMaterial.SetTexture("_MainTex", GetParticleTexture());
                StartCoroutine(PlayAnimation());
            }
        }

        /// <summary>
        /// Ends frosting: input is disabled at once and the animator freezes after the 0.3 s stop
        /// delay. Only SetState lets frosting resume.
        /// </summary>
        public void StopFrosting()
        {
            canAnimate = false;
            frostingStopped = true;
            StartCoroutine(StopAnimation());
        }
        
        /// <summary>
        /// Release pauses only while input is enabled; StopFrosting has already started its own
        /// stop coroutine.
        /// </summary>
        public void OnObjectUnClicked()
        {
            if (canAnimate)
            {
                StartCoroutine(StopAnimation());
            }
        }

        public void Update()
        {
            // Both enum values pass this check, so in practice canAnimate is the inverse of
            // frostingStopped.
            if (!frostingStopped && (currentState == CupcakeState.FROST_CAKE || currentState == CupcakeState.ADD_TOPPINGS))
            {
                canAnimate = true;
            }
            else
            {
                canAnimate = false;
            }

            if (toppingsDecorated && !cupcakeComplete)
            {
                // Advances the global cupcake flow; the latch set on the next line keeps this to
                // one call, even though Update runs every frame.
                CupcakeMasterController.Instance.cupcakeStateController.NextState();
                cupcakeComplete = true;
            }
        }

        /// <summary>
        /// Clears only the decorated flag; cupcakeComplete stays set, so Update won't advance the
        /// state a second time.
        /// </summary>
        public void ReInitialize()
        {
            toppingsDecorated = false;
        }

        /// <summary>
        /// Trail emission starts at once, but the animator resumes only in the frosting state and
        /// only after 0.3 s. The outer check passes when the colour fell back to black or when
        /// topingsTrans is null.
        /// </summary>
        IEnumerator PlayAnimation()
        {
            frostingParticle.Emit = true;
            Debug.Log("PlayAnimation");
            if (frostingColor == Color.black || topingsTrans == null)
            {
                if (currentState == CupcakeState.FROST_CAKE)
                {
                    yield return new WaitForSeconds(0.3f);
                    if (!hasStartedAnimation)
                    {
                        hasStartedAnimation = true;
                    }
                    // false means resume: the splatter is shown and the animator runs at normal
                    // speed.
                    PauseResumeAnimation (false);
                }
                else if (currentState == CupcakeState.ADD_TOPPINGS)
                {
                }
            }
        }

        /// <summary>
        /// Emission stops at once and the freeze comes 0.3 s later, mirroring the delay in
        /// PlayAnimation. Example: a press at t=0 and a release at t=0.1 resumes the animator at
        /// 0.3 s and freezes it at 0.4 s, so it runs for 0.1 s, equal to the hold time.
        /// </summary>
        IEnumerator StopAnimation()
        {
            frostingParticle.Emit = false;
            yield return new WaitForSeconds(0.3f);
            PauseResumeAnimation(true);
        }

        /// <summary>
        /// true freezes the animator and hides the splatter; false restores speed 1 and shows the
        /// splatter.
        /// </summary>
        private void PauseResumeAnimation(bool pause)
        {
            if (pause)
            {
                splatterParticle.gameObject.SetActive(false);
                cupcakeAnimator.speed = 0;
            }
            else
            {
                splatterParticle.gameObject.SetActive(true);
                cupcakeAnimator.speed = 1;
            }
        }

        /// <summary>
        /// Reads the selection live from the shared manager on each press; the default black only
        /// arises for a value outside the seven named frostings.
        /// </summary>
        private Color GetFrostingColor()
        {
                switch (CupcakeMasterController.Instance.cupcakeManager.myFrosting)
                {
                    case CupcakeVariables.FROSTINGS.MAGENTA:
                    return magenta;

                    case CupcakeVariables.FROSTINGS.LIGHT_PINK:
                    return lightPink;

                    case CupcakeVariables.FROSTINGS.BLUE:
                    return blue;

                    case CupcakeVariables.FROSTINGS.GREEN:
                    return green;

                    case CupcakeVariables.FROSTINGS.PURPLE:
                    return purple;

                    case CupcakeVariables.FROSTINGS.ORANGE:
                    return orange;

                    case CupcakeVariables.FROSTINGS.YELLOW:
                    return yellow;

                    default:
                    return Color.black;
                }
        }

        /// <summary>
        /// Same mapping as GetFrostingColor, returning null outside the named values.
        /// </summary>
        private Texture GetFrostingTexture()
        {
            switch (CupcakeMasterController.Instance.cupcakeManager.myFrosting)
            {
                case CupcakeVariables.FROSTINGS.MAGENTA:
                    return magentaTexture;

                case CupcakeVariables.FROSTINGS.LIGHT_PINK:
                    return pinkTexture;

                case CupcakeVariables.FROSTINGS.BLUE:
                    return blueTexture;

                case CupcakeVariables.FROSTINGS.GREEN:
                    return greenTexture;

                case CupcakeVariables.FROSTINGS.PURPLE:
                    return purpleTexture;

                case CupcakeVariables.FROSTINGS.ORANGE:
                    return orangeTexture;

                case CupcakeVariables.FROSTINGS.YELLOW:
                    return yellowTexture;

                default:
                    return null;
            }
        }

        private Texture GetParticleTexture()
        {
            switch (CupcakeMasterController.Instance.cupcakeManager.myFrosting)
            {
                case CupcakeVariables.FROSTINGS.MAGENTA:
                    return magentaParticleTexture;

                case CupcakeVariables.FROSTINGS.LIGHT_PINK:
                    return pinkParticleTexture;

                case CupcakeVariables.FROSTINGS.BLUE:
                    return blueParticleTexture;

                case CupcakeVariables.FROSTINGS.GREEN:
                    return greenParticleTexture;

                case CupcakeVariables.FROSTINGS.PURPLE:
                    return purpleParticleTexture;

                case CupcakeVariables.FROSTINGS.ORANGE:
                    return orangeParticleTexture;

                case CupcakeVariables.FROSTINGS.YELLOW:
                    return yellowParticleTexture;

                default:
                    return null;
            }
        }

        public void DisableCollider()
        {
            cupcakeCollider.enabled = false;
        }

        public void EnableCollider()
        {
            cupcakeCollider.enabled = true;
        }
    }
}
