/*
 * Drives the Candy Shop's in-game UI and exposes it through a static Instance, which is set in
 * Awake and cleared in OnDestroy. CandyGroup lists the candy kinds. ChangeCandyRequest shows the
 * requested group by indexing candyImages with the enum value, so the sprite array must follow the
 * enum order. The show and hide methods fire "OpenMe" and "CloseMe" animator triggers. The
 * countdown is delegated to the HUD panel.
 */
using FyberPlugin;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.CandyShop
{
    public class CandyShopUI : InGameUI
    {
        public enum CandyGroup
        {
            Chocolate,
            Heart,
            Sweet,
            Lollypop,
            Fish,
            Coin,
        }

        private static CandyShopUI instance;
        public static CandyShopUI Instance => instance;

        [SerializeField]
        private Image candyRequestImage;
        [SerializeField]
        private Image startCandyRequestImage;
        [SerializeField]
        private Sprite[] candyImages;

        [SerializeField]
        private Animator trayAnim;
        [SerializeField]
        private Animator speechBubbleAnim;

        [SerializeField]
        private Animator startRequestedCandyAnim;
        [SerializeField]
        private Animator startBackgroundStarAnim;


        private void Awake()
        {
            instance = this;
        }

        private void OnDestroy()
        {
            instance = null;
        }

        public void ShowTrayAndSpeechBubble()
        {
            trayAnim.SetTrigger("OpenMe");
            speechBubbleAnim.SetTrigger("OpenMe");
        }

        public void ChangeCandyRequest(CandyGroup group)
        {
            // For example, Sweet is 2, so it takes candyImages[2].
            candyRequestImage.sprite = candyImages[(int)group];
            startCandyRequestImage.sprite = candyRequestImage.sprite;
        }

        public void ShowCountDown()
        {
            Singleton<PanelManager>.Instance.GetPanel<InGameHUDPanel>().ShowCountdown();
        }

        public void HideCountDown()
        {
        }

        public void ShowRequestedCandy()
        {
            startRequestedCandyAnim.SetTrigger("OpenMe");
            startBackgroundStarAnim.SetTrigger("OpenMe");
        }

        public void HideRequestedCandy()
        {
            startRequestedCandyAnim.SetTrigger("CloseMe");
            startBackgroundStarAnim.SetTrigger("CloseMe");
        }
    }
}
