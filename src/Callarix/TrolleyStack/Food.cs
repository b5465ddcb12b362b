/*
 * A clickable food button. A click hands the food to TrolleyStackController.Instance, greys the
 * button, disables it and shows one of its first two children as the answer mark. Enabling the
 * object hides both marks, and Interactable restores the white colour and clickability for a new
 * round.
 */
namespace Callarix.TrolleyStack
{
    using TorvaRa;
    using UnityEngine;

    public class Food : MonoBehaviour
    {
        public FoodTypes FoodType;
        public Poolable FoodPrefab;
        [SerializeField]
        private BetterButton button;

        public Sprite GetSprite
        {
            get { return GetComponent<UnityEngine.UI.Image>().sprite;}
        }

        private void OnEnable()
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
        }

        public void FoodClicked()
        {
            bool correct = TrolleyStackController.Instance.FoodClicked(this);
            GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(0.75f, 0.75f, 0.75f);
            button.Interactable = false;
            Choice(correct);
        }

        public void Interactable(bool interactable)
        {
            button.Interactable = interactable;
            GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.white;
        }

        private void Choice(bool correct)
        {
            // Child 0 is shown for a correct pick and child 1 for a wrong one, so exactly one mark
            // is active after this runs.
            transform.GetChild(0).gameObject.SetActive(correct);
            transform.GetChild(1).gameObject.SetActive(!correct);
        }
    }
}
