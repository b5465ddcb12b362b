// The timed gift and the ad offers: the gift button the gift controller pulses on the hub, the
// gift panel's tap and its open animation, the offers' watch and no-thanks buttons, the reward's
// close. All live in the master scene, wired as in the editor.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterGifts()
        {
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "MasterScene")
                    GiftButtons();
            };
        }

        static void GiftButtons()
        {
            GameObject controller = GameObject.Find("GiftController");
            GameObject canvas = GameObject.Find("PanelCanvas");
            Transform open = canvas?.transform.Find("GiftOpenPanel");
            Transform doubleGift = canvas?.transform.Find("DoubleGiftPanel");
            Transform doubleCoins = canvas?.transform.Find("DoubleCoinsPanel");
            Transform reward = canvas?.transform.Find("AdRewardCoinPanel");
            Transform extra = canvas?.transform.Find("DoubleShopkinPanel");
            if (controller == null || open == null || doubleGift == null || doubleCoins == null || reward == null || open.Find("GiftOpenTapButton") != null)
                return;

            // The gift button: a BetterButton with its animator, whose click claims the gift.
            Component gift = controller.GetComponent(game.GetType("GiftController"));
            GameObject button = Child(controller, "GiftButton", "BetterButton");
            Animator buttonAnimator = button.GetComponent<Animator>() ?? button.AddComponent<Animator>();
            Set(controller, "GiftController", "giftButton", button);
            Set(controller, "GiftController", "giftButtonAnimator", buttonAnimator);
            Set(controller, "GiftController", "giftTimeText", Child(button, "GiftTimeText", "TMPro.TextMeshProUGUI"));
            var onClick = new UnityEngine.Events.UnityEvent();
            Set(button, "BetterButton", "onClickHandler", onClick);
            onClick.AddListener(() => gift.GetType().GetMethod("GiftButtonPressed").Invoke(gift, null));

            // The gift panel: a tap anywhere, the amounts, and the end of its open animation
            // (an animation event in the editor) that starts the count-up.
            Button(open.gameObject, "GiftOpenTapButton", "TapPanel");
            Set(open.gameObject, "GiftOpenPanel", "giftCoinText", Child(open.gameObject, "GiftCoinText", "TMPro.TextMeshProUGUI"));
            Animator animator = open.GetComponent<Animator>();
            Component openPanel = open.GetComponent(game.GetType("GiftOpenPanel"));
            StandIn.Animations.AddStateBehaviour(animator, "Open", new AnimationEvent { Target = openPanel, Method = "OpenGiftFinished" });

            // The gift, its offer, the free-coin offer and its reward are pop-ups over the hub; the
            // offer of a second figure, over the opened blind box.
            object modal = System.Enum.Parse(game.GetType("Panel+PanelShowType"), "Modal");
            foreach (Transform popup in new[] { open, doubleGift, doubleCoins, reward, extra })
                Set(popup.gameObject, "Panel", "panelShowType", modal);
            // The ad offers: watch (through the parent gate) or no thanks; the reward's close.
            Button(doubleGift.gameObject, "DoubleGiftTickButton", "TickPressed");
            Button(doubleGift.gameObject, "DoubleGiftCloseButton", "Close");
            Button(doubleCoins.gameObject, "DoubleCoinsTickButton", "TickPressed");
            Button(doubleCoins.gameObject, "DoubleCoinsCloseButton", "Close");
            Set(reward.gameObject, "AdRewardCoinPanel", "coinAmount", Child(reward.gameObject, "AdRewardCoinText", "TMPro.TextMeshProUGUI"));
            Button(reward.gameObject, "AdRewardCoinCloseButton", "Close");
        }

        // An animation event: calls the method when its state is entered (the clip's end, since
        // the stand-in's states are always finished).
        class AnimationEvent : StateMachineBehaviour
        {
            public Component Target;
            public string Method;

            public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
                => Target.GetType().GetMethod(Method).Invoke(Target, null);
        }
    }
}
