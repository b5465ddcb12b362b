/*
 * A tappable street prop that may hold one hidden coin, set by AddCoin, where -1 means none. Each
 * tap plays one of two random animations. If a coin is held, the tap adds hidden-coin quest
 * progress and clears the coin so it drops only once. It then spawns the hub coin prefab at the
 * spawn point and names it HubCoin{n}Collected, so HubCoin records the collection under that key.
 */
using UnityEngine;

namespace Callarix.Hub
{
    public class HubInteractableProp : HubInteractableObject
    {
        public enum HubObjectHeight
        {
            Tall, Short
        }

        [SerializeField]
        private HubObjectHeight hubObjectHeight;
        [SerializeField]
        private Transform coinSpawnTransform;
        [SerializeField]
        private bool coinLeft = true, coinRight = true;

        int coin = -1;

        public override void Interact()
        {
            if (animator != null)
                animator.SetInteger("Anim", Random.Range(0, 2));

            base.Interact();

            if (coin != -1)
            {
                QuestController.Instance.AddProgress(ObjectiveType.Common_HiddenCoin, 1);
                string coinDestroyName = "HubCoin" + coin + "Collected";
                coin = -1;
                var coinGo = Instantiate(HubController.Instance.coin, coinSpawnTransform.position, Quaternion.Euler(0f, 180f, 0f));
                var coinScript = coinGo.GetComponentInChildren<HubCoin>();
                if (coinScript != null)
                {
                    string coinAnim = string.Empty;
                    string coinLR;
                    // When both sides are allowed, the side is a coin flip; when only one is
                    // allowed, that side is used; when neither is, the else branch picks R.
                    if (coinLeft && coinRight)
                    {
                        if (Random.Range(0, 2) == 1)
                        {
                            coinLR = "L";
                        }
                        else
                        {
                            coinLR = "R";
                        }
                    }
                    else if (coinLeft)
                    {
                        coinLR = "L";
                    }
                    else
                    {
                        coinLR = "R";
                    }
                    if (hubObjectHeight == HubObjectHeight.Short)
                    {
                        // For example, a Short prop dropping left plays ShortL.
                        coinAnim = "Short" + coinLR;
                    }
                    else
                    {
                        coinAnim = "Tall" + coinLR;
                    }

                    coinScript.coinName = coinDestroyName;
                    coinScript.Play(coinAnim);
                }
            }
        }

        public void AddCoin(int coin)
        {
            this.coin = coin;
        }

        public bool HasCoin()
        {
            return !(coin == -1);
        }
    }
}
