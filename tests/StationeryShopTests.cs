using System.IO;
using System.Linq;
using Callarix.StationeryShop;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StationeryShopTests
    {
        // The player's tap on a list item: the finger is on the screen while the item takes the click.
        static void Tap(string name)
        {
            InputFeed.Touch(540, 960);
            Player.Frames(1);
            Pointer.Click(Host.Commands.Find(name));
            Player.Frames(5);
        }

        static void Back()
        {
            InputFeed.KeyDown(KeyCode.Escape);
            Player.Frames(2);
        }

        [Fact]
        public void StationeryShopPicture()
        {
            string dataPath = TestSetup.BootToHub();
            string cameraRoll = Path.Combine(dataPath, "CameraRoll");
            // Keys for the shop and one Bakery figure, as rewards and blind boxes give them.
            PlayerCurrency.Instance.AddKeys(25);
            ShopkinManager figures = MasterController.Instance.ShopkinManager;
            figures.AddUnlockToShopkin(figures.GetCallarixForTeam("Bakery").First(s => s.Name == "Apple Blossom"));
            UnlockShopPanel unlock = PanelManager.Instance.GetPanel<UnlockShopPanel>();
            unlock.ShowUnlockReguest(Scenes.StationeryShop);
            unlock.UnlockStore();
            Assert.Equal(0, (int)PlayerCurrency.Instance.Keys);
            MasterController.Instance.LoadGame(Scenes.StationeryShop);
            Player.Frames(60);

            // First play: the shop's tutorial runs, and saving waits until a figure is placed.
            StationeryShopController shop = StationeryShopController.Instance;
            Assert.Equal(StationeryShopController.TutorialStates.SelectCategory, shop.tutorialState);
            Pointer.Click(Host.Commands.Find("Park"));
            Assert.EndsWith("Park", Host.Commands.Find("Background").GetComponent<UnityEngine.UI.RawImage>().texture.name);
            Pointer.Click(Host.Commands.Find("Callarix by Team"));
            Pointer.Click(Host.Commands.Find("Bakery"));
            Player.Frames(30);
            Assert.Equal("1/24", Host.Commands.Find("ListSize").GetComponent<UnityEngine.UI.Text>().text);
            Pointer.Click(Host.Commands.Find("SaveButton"));
            Player.Frames(30);
            Assert.False(Directory.Exists(cameraRoll));
            Tap("Apple Blossom");
            Assert.Equal(StationeryShopController.TutorialStates.TakePicture, shop.tutorialState);
            // The figure's sticker, drawn across the picture, ends where the finger lifts.
            InputFeed.Drag(540, 960, 800, 1400);
            Player.Frames(30);
            Assert.Equal(new Vector2(260, 440), (Vector2)Host.Commands.Find("StickerParent").transform.GetChild(0).localPosition);

            // The picture goes to the camera roll, once the player lets the game use the phone's
            // storage (the game asks, then the phone), named after the time (24-hour clock), which
            // ends the tutorial.
            Assert.Equal(1, Host.Commands.Find("StickerParent").transform.childCount);
            Pointer.Click(Host.Commands.Find("SaveButton"));
            Player.Frames(30);
            Assert.Contains(Texts.All(), t => t.text == "To save your picture to your photos, the game needs your OK. Tap Allow on the next screen.");
            Pointer.Click(Host.Commands.Find("DialogTickButton"));
            Player.Frames(100);
            string picture = Path.GetFileNameWithoutExtension(Assert.Single(Directory.GetFiles(cameraRoll, "*.png")));
            Assert.InRange(System.DateTime.ParseExact(picture, "yyyyMMddHHmmss", null), System.DateTime.Now.AddMinutes(-1), System.DateTime.Now);
            Assert.Equal(StationeryShopController.TutorialStates.None, shop.tutorialState);
            Pointer.Click(Host.Commands.Find("DialogTickButton"));

            // Back key: from the figure list to the team list, to the main menu, to the street.
            Back();
            Assert.NotNull(Host.Commands.Find("Bakery"));
            Back();
            Assert.NotNull(Host.Commands.Find("Callarix by Team"));

            // The dialog closed, the HUD is on top again: a brush stroke on the picture.
            Pointer.Click(Host.Commands.Find("Brushes"));
            InputFeed.Touch(540, 960);
            Player.Frames(2);
            Assert.Equal(1, Host.Commands.Find("EffectParent").transform.childCount);
            Back();
            Back();
            Player.Frames(300);
            Assert.Equal(Scenes.FashionStreet, MasterController.Instance.currentGame);

            // The next visit, from the street's building, starts without the tutorial; the brush
            // draws from the first stroke.
            Host.Commands.Run("click StationeryShopBuilding", TextWriter.Null);
            Player.Frames(300);
            Assert.Equal(StationeryShopController.TutorialStates.None, StationeryShopController.Instance.tutorialState);
            Pointer.Click(Host.Commands.Find("Park"));
            Pointer.Click(Host.Commands.Find("Brushes"));
            InputFeed.Touch(540, 960);
            Player.Frames(2);
            Assert.Equal(1, Host.Commands.Find("EffectParent").transform.childCount);
        }
    }
}
