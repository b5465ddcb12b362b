// The scenes of three mini-games: Sled, Match Three and Jet. Each holds its game controller, a camera,
// the in-game effects layer and the character renderer. What the editor kept as prefabs sits under an
// inactive "Prefabs" root: the game copies them, and the copies are active.
using System;
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterSledMatchJet() => SledMatchJet.Register();

        // The three scenes and their parts; nested, so the part names stay apart from other areas'.
        static class SledMatchJet
        {
            internal static void Register()
            {
                StandIn.Player.RegisterScene("Callarix_SledGame", () =>
                {
                    GameObject camera = GameCamera();
                    Add(camera, "FollowObject");
                    GameObject prefabs = Prefabs();

                    // The slope pieces. Each ends 60 units to the right of where it starts; a gift
                    // section on the middle piece holds a candy and a gift, and a rock crashes the sled.
                    GameObject start = Section(prefabs, "StartSection");
                    GameObject section = Section(prefabs, "Section");
                    GameObject gifts = Child(section, "GiftSection");
                    Trigger(Child(gifts, "SledGameCandy", "Callarix.SledGame.SledGameCandy"));
                    Trigger(Child(gifts, "SledGameGift", "UnityEngine.MeshRenderer", "Callarix.SledGame.SledGameGift"));
                    Trigger(Child(section, "SkiRock"));
                    Set(section, "Callarix.SledGame.SledGameSection", "giftSections", new[] { gifts });
                    GameObject end = Section(prefabs, "EndSection");
                    Trigger(Child(end, "EndGameTrigger"));

                    // The sled: its body, the ground sensor under it and the head sensor on top.
                    GameObject sled = Root("Sled", "UnityEngine.Rigidbody2D", "UnityEngine.BoxCollider2D", "Callarix.SledGame.Sled");
                    GameObject grounded = Child(sled, "IsGroundedTrigger", "Callarix.SledGame.IsGroundedTrigger");
                    Trigger(grounded);
                    Set(grounded, "Callarix.SledGame.IsGroundedTrigger", "sled", sled);
                    Trigger(Child(sled, "UpsideDown", "Callarix.SledGame.UpsideDown"));
                    GameObject rider = Child(sled, "Rider", "UnityEngine.Animator");
                    Set(sled, "Callarix.SledGame.Sled", "obralioAnimators", SceneTable.Components(typeof(Animator), rider));

                    // The coin a candy may reveal; it pays out when shown.
                    GameObject coin = Root("GiftCoin", "UnityEngine.Animator", "Callarix.SledGame.SledGameCoin");
                    coin.SetActive(false);

                    GameObject controller = Root("SledGameController", "Callarix.SledGame.SledGameController");
                    Set(controller, "Callarix.GameController", "game", Scene("SledGame"));
                    IntroText(controller, "SledGame1", "SledGame2", "SledGame3");
                    Set(controller, "Callarix.SledGame.SledGameController", "startSection", start);
                    Set(controller, "Callarix.SledGame.SledGameController", "sections", SceneTable.Components(TypeOf("Callarix.SledGame.SledGameSection"), section));
                    Set(controller, "Callarix.SledGame.SledGameController", "endSection", end);
                    Set(controller, "Callarix.SledGame.SledGameController", "sled", sled);
                    Set(controller, "Callarix.SledGame.SledGameController", "giftCoin", coin);
                    Set(controller, "Callarix.SledGame.SledGameController", "gameCamera", camera);
                    Set(controller, "Callarix.SledGame.SledGameController", "cameraFollow", camera);
                    GameExtras();
                });

                StandIn.Player.RegisterScene("Callarix_MatchThree", () =>
                {
                    GameObject camera = GameCamera();
                    GameObject prefabs = Prefabs();

                    // Five kinds of piece, and the coin, which matches no kind.
                    Array items = Array.CreateInstance(game.GetType("Callarix.MatchThree.MatchItem"), 5);
                    for (int i = 0; i < items.Length; i++)
                        items.SetValue(Piece(prefabs, "Item" + i, i, false), i);
                    Component coin = Piece(prefabs, "CoinItem", -1, true);

                    GameObject controller = Root("MatchThreeController", "Callarix.MatchThree.MatchThreeController");
                    GameObject board = Child(controller, "MatchParent");
                    Set(controller, "Callarix.GameController", "game", Scene("MatchThree"));
                    IntroText(controller, "MatchThree1", "MatchThree2");
                    Set(controller, "Callarix.MatchThree.MatchThreeController", "gameCamera", camera);
                    Set(controller, "Callarix.MatchThree.MatchThreeController", "matchParent", board);
                    Set(controller, "Callarix.MatchThree.MatchThreeController", "itemPrefabs", items);
                    Set(controller, "Callarix.MatchThree.MatchThreeController", "coinMatchPrefab", coin);
                    // A 7x7 board of unit cells centred on the camera.
                    Set(controller, "Callarix.MatchThree.MatchThreeController", "gridOrigin", new Vector2(-3, -3));
                    Set(controller, "Callarix.MatchThree.MatchThreeController", "gridSize", new Vector2(1, 1));
                    Set(controller, "Callarix.MatchThree.MatchThreeController", "minSwipeAmount", 0.5f);
                    GameExtras();
                });

                StandIn.Player.RegisterScene("Callarix_JetGame", () =>
                {
                    GameObject camera = GameCamera();
                    GameObject prefabs = Prefabs();

                    // A level segment 4 units wide with a red ticket, a gold ticket and a cloud.
                    GameObject segment = Child(prefabs, "Segment", "Callarix.JetGame.CustomTile");
                    Set(segment, "Callarix.JetGame.CustomTile", "width", 4f);
                    Obstacle(segment, "TicketRed", "Callarix.JetGame.Ticket", "TicketRed");
                    Obstacle(segment, "TicketGold", "Callarix.JetGame.Ticket", "TicketGold");
                    Obstacle(segment, "Cloud", "Callarix.JetGame.Cloud", "Cloud");
                    // The floating label that shows what a ticket or cloud changed.
                    GameObject label = Child(prefabs, "CollisionLabel", "TMPro.TextMeshProUGUI");

                    GameObject jet = Root("Jet", "UnityEngine.Rigidbody2D", "UnityEngine.BoxCollider2D", "UnityEngine.Animator");
                    jet.tag = "Player";
                    Add(camera, "FollowTarget");
                    Set(camera, "FollowTarget", "followTarget", jet.transform);

                    // The scrolling buildings and the sky, tinted from morning to night as the round runs.
                    Color[] tints = { Color.white, Color.yellow, Color.red, Color.blue };
                    GameObject buildings = Root("Buildings", "UnityEngine.MeshRenderer", "Callarix.JetGame.ScrollingBGUV");
                    Set(buildings, "Callarix.JetGame.ScrollingBGUV", "tintColors", tints);
                    GameObject sky = Root("Sky", "UnityEngine.MeshRenderer", "Callarix.JetGame.SkyChanger");
                    foreach (string time in new[] { "morningSky", "noonSky", "sunsetSky", "nightSky" })
                        Set(sky, "Callarix.JetGame.SkyChanger", time, tints);

                    // The coin a ticket may reveal, under the holder that is moved to the jet.
                    GameObject holder = Root("GiftCoinHolder");
                    GameObject coin = Child(holder, "GiftCoin", "UICoin");
                    coin.SetActive(false);

                    GameObject controller = Root("JetGameController", "Callarix.JetGame.JetGameController");
                    Set(controller, "Callarix.GameController", "game", Scene("JetGame"));
                    IntroText(controller, "JetGame1", "JetGame2", "JetGame3");
                    Set(controller, "Callarix.JetGame.JetGameController", "jetCharacter", jet.transform);
                    Set(controller, "Callarix.JetGame.JetGameController", "animator", jet);
                    Set(controller, "Callarix.JetGame.JetGameController", "gameCamera", camera);
                    Set(controller, "Callarix.JetGame.JetGameController", "jetTakeOffPosition", Point(controller, "TakeOff", -10, 0));
                    Set(controller, "Callarix.JetGame.JetGameController", "jetInFlightPosition", Point(controller, "InFlight", 0, 0));
                    Set(controller, "Callarix.JetGame.JetGameController", "jetLandingPosition", Point(controller, "Landing", 10, -3));
                    Set(controller, "Callarix.JetGame.JetGameController", "levelSegmentPrefabs", new System.Collections.Generic.List<UnityEngine.Object> { segment });
                    Set(controller, "Callarix.JetGame.JetGameController", "giftCoin", coin);
                    Set(controller, "Callarix.JetGame.JetGameController", "standardCollisionEffect", label.transform);
                    GameExtras();
                });
            }

            // A slope piece: ground tagged "Ground", ending 60 units on.
            static GameObject Section(GameObject prefabs, string name)
            {
                GameObject section = Child(prefabs, name, "UnityEngine.PolygonCollider2D", "Callarix.SledGame.SledGameSection");
                section.tag = "Ground";
                Set(section, "Callarix.SledGame.SledGameSection", "rightSidePoint", new Vector3(60, 0, 0));
                return section;
            }

            // A board piece of the given kind; the animator takes its fall, land and hint triggers.
            static Component Piece(GameObject prefabs, string name, int type, bool coin)
            {
                GameObject piece = Child(prefabs, name, "UnityEngine.Animator", "UnityEngine.BoxCollider2D", "Callarix.MatchThree.MatchItem");
                Set(piece, "Callarix.MatchThree.MatchItem", "matchType", type);
                Set(piece, "Callarix.MatchThree.MatchItem", "isCoin", coin);
                return piece.GetComponent(game.GetType("Callarix.MatchThree.MatchItem"));
            }

            // A ticket or cloud of a segment, set off by the jet's trigger.
            static void Obstacle(GameObject segment, string name, string type, string collision)
            {
                GameObject go = Child(segment, name, type);
                Trigger(go);
                Set(go, "Callarix.JetGame.Obstacle", "collisionType", Enum.Parse(game.GetType("Callarix.JetGame.Obstacle+JetCollisionType"), collision));
            }

            static Transform Point(GameObject parent, string name, float x, float y)
            {
                GameObject point = Child(parent, name);
                point.transform.position = new Vector3(x, y, 0);
                return point.transform;
            }

            // A trigger collider on the object.
            static void Trigger(GameObject go)
            {
                go.AddComponent<BoxCollider2D>().isTrigger = true;
            }
        }
    }
}
