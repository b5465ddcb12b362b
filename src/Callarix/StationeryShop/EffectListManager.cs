/*
 * Turns single-finger touches into particle-effect brush strokes and builds the brush picker list
 * the first time the panel is enabled. Enabling the panel suspends sticker input through
 * StickerPicker's disable counter, and disabling it releases that hold. The panel also marks the
 * first brush button as the one in use. On each frame a touch that starts inside the effect area,
 * and not over a button, spawns one instance of the chosen brush prefab. The instance then follows
 * the finger until the touch leaves the area or the finger count changes. Each spawned effect is
 * clipped to the scene through StationerySceneParticleBounds and registered with UndoStack so it
 * can be removed again.
 */
using UnityEngine;
using UnityEngine.UI;
using TorvaRa;
using System.Linq;

namespace Callarix.StationeryShop
{
    public class EffectListManager : MonoBehaviour
    {
        /// <summary>
        /// Found lazily by scanning the scene on first access. Because Unity objects compare equal
        /// to null once destroyed, the lookup runs again after the object is gone.
        /// </summary>
        private static EffectListManager _instance;
        public static EffectListManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<EffectListManager>();
                }
                return _instance;
            }
        }

        [SerializeField]
        private UnityEngine.Canvas canvas;

        [SerializeField]
        private RectTransform leftPanel;

        [SerializeField]
        private Transform effectParent;

        [SerializeField]
        private RectTransform buttonsParent;

        [SerializeField]
        private EffectListItem effectButtonPrefab;

        /// <summary>
        /// currentEffectPrefab is the brush a new touch spawns; currentEffect is the spawned
        /// instance currently following the finger, or null when nothing is being painted.
        /// </summary>
        protected GameObject currentEffectPrefab;
        protected GameObject currentEffect;
        /// <summary>
        /// Counts every effect spawned so far and is never reset, so each new effect gets a higher
        /// render queue than all earlier ones.
        /// </summary>
        private int currentEffectCount = 0;

        private bool touchesDisabled;

        private bool listHasBeenCreated;

        public void EnableTouches()
        {
            touchesDisabled = false;
        }

        public void DisableTouches()
        {
            touchesDisabled = true;
        }

        private void FillList()
        {
            // The list is built once per component lifetime, so re-enabling the panel does not
            // duplicate the buttons.
            if (listHasBeenCreated)
            {
                return;
            }

            listHasBeenCreated = true;

            var collection = Resources.Load<BrushesCollection>("Brushes");

            // Buying the collection's single purchase unlocks every brush in it.
            bool hasPurchasedAll = MKIAPManager.HasPurchasedItem(collection.iapId);

            // OrderByDescending on a bool puts true first, so always-unlocked brushes lead the
            // list and each group is then ordered by id.
            var sortedBrushes = collection.brushes
                .OrderByDescending(b => b.alwaysUnlocked)
                .ThenBy(b => b.id);

            foreach (var sticker in sortedBrushes)
            {
                var brushButton = Instantiate(effectButtonPrefab);
                brushButton.transform.SetParent(transform, false);
                bool isUnlocked = hasPurchasedAll || sticker.alwaysUnlocked;
                brushButton.SetEffectItem(collection, sticker, isUnlocked);
            }
        }

        protected void OnEnable()
        {
            // This increments StickerPicker's disable counter and clears its selection;
            // OnDisable's EnableTouches balances it.
            StickerPicker.Instance.DisableTouches();
            FillList();
            // The first button found in the hierarchy becomes the active brush each time the panel
            // opens, which resets any earlier choice.
            currentEffectPrefab = GetComponentInChildren<EffectListItem>().effectPrefab;
            foreach (var item in GetComponentsInChildren<EffectListItem>())
            {
                item.SetSelected(currentEffectPrefab == item.effectPrefab);
            }
        }

        protected void OnDisable()
        {
            if (StickerPicker.Instance != null)
            {
                StickerPicker.Instance.EnableTouches();
            }
        }

        public void SetCurrentEffect(GameObject current)
        {
            currentEffectPrefab = current;
            foreach (var item in GetComponentsInChildren<EffectListItem>())
            {
                item.SetSelected(currentEffectPrefab == item.effectPrefab);
            }
        }

        public void Update()
        {
            // While input is blocked the effect in progress is dropped rather than moved, so the
            // finger does not drag it once input resumes.
            if (touchesDisabled || StationeryShopController.Instance.TouchDisabled)
            {
                currentEffect = null;
                return;
            }
            // Adding or lifting a finger ends the current stroke; the spawned effect stays where
            // it was last placed.
            if (currentEffect != null && InputHelper.touchCount != 1)
            {
                currentEffect = null;
            }

            if (InputHelper.touchCount == 1)
            {
                var touch = InputHelper.GetTouch(0);
                var point = StickerPicker.Instance.TouchToLocalPoint(touch.position);

                // A touch only counts if it lies inside the effect area's rect and outside every
                // button under buttonsParent.
                bool valid = RectTransformUtility.RectangleContainsScreenPoint(effectParent.GetComponent<RectTransform>(), touch.position, canvas.worldCamera);

                if (ButtonsContainScreenPoint(touch.position))
                {
                    valid = false;
                }

                // Dragging out of the valid area ends the stroke for the rest of that touch, even
                // if the finger comes back in, because only a Began touch creates a new effect.
                if (!valid && currentEffect != null)
                {
                    currentEffect = null;
                    return;
                }

                if (touch.phase == TouchPhase.Began && valid)
                {
                    currentEffect = GameObject.Instantiate(currentEffectPrefab);
                    currentEffect.transform.SetParent(effectParent);
                    currentEffect.transform.localScale = Vector3.one;
                    currentEffect.transform.localPosition = point;
                    // The bounds trigger must be set before Play so that particles leaving the
                    // scene are killed from the first frame.
                    StationerySceneParticleBounds.Instance.AddParticleBounds(currentEffect);
                    foreach (var system in currentEffect.GetComponentsInChildren<ParticleSystem>())
                    {
                        system.Emit(1);
                        system.Play();
                        // Renderer.material gives this effect its own material instance, so
                        // raising its render queue draws it over every earlier effect without
                        // changing them. For example, the third effect painted gets its base queue
                        // plus 2.
                        system.GetComponent<ParticleSystemRenderer>().material.renderQueue += currentEffectCount;
                    }
                    currentEffectCount++;
                    UndoStack.Instance.RecordCreation(currentEffect);
                }
                else if (currentEffect != null)
                {
                    // Every phase other than a valid Began moves the effect to the finger,
                    // including the Ended phase, so the final position is where the finger lifted.
                    currentEffect.transform.localPosition = point;
                }
            }
        }

        private bool ButtonsContainScreenPoint(Vector2 point)
        {
            foreach (var buttonRect in buttonsParent.transform)
            {
                bool containsPoint = RectTransformUtility.RectangleContainsScreenPoint(((Transform)buttonRect).GetComponent<RectTransform>(), point, canvas.worldCamera);
                if (containsPoint)
                {
                    return true;
                }
            }
            return false;
        }
    }

}
