// The party street's games: Item Hunt, Dance Party and Bumper Cars.
using System;
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        /// <summary>
        /// Registers three scene builders with StandIn.Player, each a lambda that creates the
        /// scene's objects and fills the game's fields by type and field name when the scene is
        /// built. Each builder follows the same order: a camera tagged MainCamera, a
        /// ShopkinRendererController, then a controller whose inherited GameController.game field
        /// is set, then the game's own objects. Objects are created before any Set that stores
        /// them. Arrays of game types are made with Array.CreateInstance from types found through
        /// game.GetType, because those types are known here only by name.
        /// </summary>
        static void RegisterParty()
        {
            // Item Hunt: four characters in an arena with gifts; the player picks one on the
            // character screen and steers it (3D, seen from above).
            StandIn.Player.RegisterScene("Callarix_ItemHunt", () =>
            {
                // The camera starts at (0, 30, 0) and is pitched 90 degrees to look straight down,
                // and its offset gets the same (0, 30, 0).
                GameObject camera = Root("Main Camera", "UnityEngine.Camera", "Callarix.ItemHunt.ItemHuntCamera");
                // The MainCamera tag is what Unity's Camera.main looks for.
                camera.tag = "MainCamera";
                camera.transform.position = new Vector3(0, 30, 0);
                camera.transform.rotation = Quaternion.Euler(90, 0, 0);
                Set(camera, "Callarix.ItemHunt.ItemHuntCamera", "offset", new Vector3(0, 30, 0));
                Root("ShopkinRendererController", "ShopkinRendererController");
                // The player's steering asks the event system whether a touch is on the UI.
                Root("EventSystem", "UnityEngine.EventSystems.EventSystem");

                // The controller is built after the camera so the camera can be handed to it
                // below.
                GameObject controller = Root("ItemHuntController", "Callarix.ItemHunt.ItemHuntController");
                Set(controller, "Callarix.GameController", "game", Scene("ItemHunt"));
                IntroText(controller, "ItemHunt1", "ItemHunt2", "ItemHunt3");
                // The same camera object fills both gameCamera and followCamera.
                Set(controller, "Callarix.ItemHunt.ItemHuntController", "gameCamera", camera);
                Set(controller, "Callarix.ItemHunt.ItemHuntController", "followCamera", camera);

                // The characters in the order of the picking buttons.
                string[] names = { "CupcakeChic", "CheekyChocolate", "GoogyEgg", "ToniTopper" };
                // Array.CreateInstance gives a real ItemHuntCharacter[] rather than object[], so
                // it can be stored in a field of that array type.
                Type character = game.GetType("Callarix.ItemHunt.ItemHuntCharacter");
                Array characters = Array.CreateInstance(character, names.Length);
                for (int i = 0; i < names.Length; i++)
                {
                    GameObject go = Root(names[i], "Callarix.ItemHunt.ItemHuntCharacter", "UnityEngine.Rigidbody", "UnityEngine.BoxCollider");
                    // The x position is -15 + 10 * i, so the four characters stand at x = -15, -5,
                    // 5 and 15, all on z = -10.
                    go.transform.position = new Vector3(-15 + 10 * i, 0, -10);
                    Child(go, "Model", "UnityEngine.Animator");
                    // The body field is given the character's own object, which carries the
                    // Rigidbody added above.
                    Set(go, "Callarix.ItemHunt.ItemHuntCharacter", "body", go);
                    Set(go, "Callarix.ItemHunt.ItemHuntCharacter", "maxSpeed", 12f);
                    Set(go, "Callarix.ItemHunt.ItemHuntCharacter", "turnSpeed", 360f);
                    Set(go, "Callarix.ItemHunt.ItemHuntCharacter", "acceleration", 30f);
                    Set(go, "Callarix.ItemHunt.ItemHuntCharacter", "deceleration", 15f);
                    // Slot i holds the character named names[i], so the array keeps the picking
                    // buttons' order.
                    characters.SetValue(go.GetComponent(character), i);
                }
                // The field is set only after the loop has filled every slot.
                Set(controller, "Callarix.ItemHunt.ItemHuntController", "characters", characters);

                // The gifts.
                for (int i = 0; i < 3; i++)
                {
                    // The gifts are named Gift1 to Gift3, and their spheres are triggers, so a
                    // character passes through and the contact is reported as a trigger.
                    GameObject gift = Root("Gift" + (i + 1), "Callarix.ItemHunt.ItemHuntCollectable", "UnityEngine.SphereCollider");
                    gift.GetComponent<SphereCollider>().isTrigger = true;
                }

                // The coin the controller turns on, hidden until then.
                GameObject coin = Root("ItemHuntCoin", "Callarix.ItemHunt.ItemHuntCoin");
                coin.SetActive(false);
                // The prefab field points at this inactive scene object and not at an asset.
                Set(controller, "Callarix.ItemHunt.ItemHuntController", "coinItemHuntPrefab", coin);

                // The screen: the in-game effects layer and the character picking panel.
                GameObject canvas = Root("ItemHuntCanvas", "UnityEngine.Canvas");
                Child(canvas, "UI_InGameEffects", "Callarix.UI_InGameEffects");
                GameObject picker = Child(canvas, "ItemHuntUI", "Callarix.ItemHunt.ItemHuntUI");
                // Each button is named after the ItemHuntUI method it calls, one per entry in
                // names.
                Button(picker, "SelectCupcakeChic", "SelectCupcakeChic");
                Button(picker, "SelectCheekyChocolate", "SelectCheekyChocolate");
                Button(picker, "SelectGoogyEgg", "SelectGoogyEgg");
                Button(picker, "SelectToniTopper", "SelectToniTopper");
            });

            // Dance Party: four lanes the notes fall down, tapped as a note reaches the lane's button.
            StandIn.Player.RegisterScene("Callarix_DanceParty", () =>
            {
                Root("Main Camera", "UnityEngine.Camera").tag = "MainCamera";
                Root("ShopkinRendererController", "ShopkinRendererController");
                GameObject canvas = Root("DanceCanvas", "UnityEngine.Canvas");

                // Dance Party's controller is set up like Item Hunt's: the game field on the
                // GameController base, then three intro texts.
                GameObject controller = Root("DancePartyController", "Callarix.DanceParty.DancePartyController");
                Set(controller, "Callarix.GameController", "game", Scene("DanceParty"));
                IntroText(controller, "DanceParty1", "DanceParty2", "DanceParty3");
                Set(controller, "Callarix.DanceParty.DancePartyController", "canvas", canvas.transform);

                // The array is typed as BeatTrack[] so it fits the targets field.
                Type lane = game.GetType("Callarix.DanceParty.BeatTrack");
                Array lanes = Array.CreateInstance(lane, 4);
                for (int i = 0; i < 4; i++)
                {
                    // Lanes are Lane1 to Lane4 under the canvas. Each gets index 0 to 3 and a
                    // child Button whose transform it is given.
                    GameObject go = Child(canvas, "Lane" + (i + 1), "Callarix.DanceParty.BeatTrack", "UnityEngine.UI.Image");
                    Set(go, "Callarix.DanceParty.BeatTrack", "index", i);
                    Set(go, "Callarix.DanceParty.BeatTrack", "button", Child(go, "Button").transform);
                    // Slot i matches the lane's own index field.
                    lanes.SetValue(go.GetComponent(lane), i);
                }
                Set(controller, "Callarix.DanceParty.DancePartyController", "targets", lanes);

                // The note prefab: an image with one sprite per lane, made above the lane (the notes
                // start falling from 1500 units up, and the stand-in moves them no further).
                GameObject beat = Template("DanceParty/Beat", "Callarix.DanceParty.Beat", "UnityEngine.UI.Image", "UnityEngine.Rigidbody2D");
                beat.transform.localPosition = new Vector3(0, 2000, 0);
                // The image and body fields are both given the note object itself, which carries
                // the Image and the Rigidbody2D.
                Set(beat, "Callarix.DanceParty.Beat", "image", beat);
                Set(beat, "Callarix.DanceParty.Beat", "body", beat);
                // sprites[i] is loaded from Note(i + 1), so lane index 0 uses Note1 and index 3
                // uses Note4.
                Sprite[] sprites = new Sprite[4];
                for (int i = 0; i < 4; i++)
                    sprites[i] = Resources.Load<Sprite>("DanceParty/Note" + (i + 1));
                Set(beat, "Callarix.DanceParty.Beat", "sprites", sprites);
                Set(controller, "Callarix.DanceParty.DancePartyController", "beatPrefab", beat);

                // The one track; its song lasts 10 s (a blank clip has no length of its own).
                Type trackType = game.GetType("Callarix.DanceParty.DanceTrack");
                // The DanceTrack asset is loaded by type. Its Song property is then read through
                // reflection and cast to AudioClip so its length can be set.
                UnityEngine.Object track = Resources.Load("DanceParty/DanceTrack", trackType);
                ((AudioClip)trackType.GetProperty("Song").GetValue(track)).length = 10f;
                // A one-element DanceTrack[] holds the only track.
                Array tracks = Array.CreateInstance(trackType, 1);
                tracks.SetValue(track, 0);
                Set(controller, "Callarix.DanceParty.DancePartyController", "danceTracks", tracks);

                // Speed, hit windows (s) and points.
                Set(controller, "Callarix.DanceParty.DancePartyController", "beatSpeed", 500f);
                // The windows are nested, at 0.05 s, 0.1 s and 0.2 s, and the score falls as the
                // window widens: 3, 2 and then 1 point. A miss costs 1.
                Set(controller, "Callarix.DanceParty.DancePartyController", "goodHitTime", 0.2f);
                Set(controller, "Callarix.DanceParty.DancePartyController", "greatHitTime", 0.1f);
                Set(controller, "Callarix.DanceParty.DancePartyController", "perfectHitTime", 0.05f);
                Set(controller, "Callarix.DanceParty.DancePartyController", "goodScore", 1);
                Set(controller, "Callarix.DanceParty.DancePartyController", "greatScore", 2);
                Set(controller, "Callarix.DanceParty.DancePartyController", "perfectScore", 3);
                Set(controller, "Callarix.DanceParty.DancePartyController", "missPenalty", 1);
                // Ten is the combo count the controller compares against before paying the coin.
                Set(controller, "Callarix.DanceParty.DancePartyController", "coinRewardComboThreshold", 10);

                // The coin paid for a full combo bar, hidden until then.
                GameObject coin = Child(canvas, "DancePartyCoin", "UnityEngine.Animator", "Callarix.DanceParty.DancePartyCoin");
                coin.SetActive(false);
                // The coin goes into GameController's coinPrefab field and not into a
                // DancePartyController field.
                Set(controller, "Callarix.GameController", "coinPrefab", coin);
            });

            // Bumper Cars: the player's car and two rivals, each trailing three balloons (3D).
            StandIn.Player.RegisterScene("Callarix_BumperCars", () =>
            {
                // Bumper Cars has no canvas or intro text here, only the camera, the renderer
                // controller and the cars.
                Root("Main Camera", "UnityEngine.Camera").tag = "MainCamera";
                Root("ShopkinRendererController", "ShopkinRendererController");
                GameObject controller = Root("BumperCarsController", "Callarix.BumperCars.BumperCarsController");
                Set(controller, "Callarix.GameController", "game", Scene("BumperCars"));

                // Index 0 is the player's car and the other two are rivals; the choice of script
                // and tag below follows the index.
                string[] cars = { "PlayerCar", "RivalCar1", "RivalCar2" };
                Type carType = game.GetType("Callarix.BumperCars.BumperCarsCarMovement");
                Array all = Array.CreateInstance(carType, cars.Length);
                for (int i = 0; i < cars.Length; i++)
                {
                    // Only the first car gets the player controller; the rest get the AI
                    // controller.
                    string script = i == 0 ? "Callarix.BumperCars.BumperCarsPlayerController" : "Callarix.BumperCars.BumperCarsAiController";
                    GameObject car = Root(cars[i], "UnityEngine.CharacterController", script);
                    car.tag = i == 0 ? "Player" : "Enemy";
                    // The x position is -8 + 8 * i, which puts the cars at x = -8, 0 and 8.
                    car.transform.position = new Vector3(-8 + 8 * i, 0, 0);

                    // Each car's own coloured balloons.
                    GameObject[] balloons = new GameObject[3];
                    for (int b = 0; b < balloons.Length; b++)
                    {
                        // Template paths combine car and balloon number, from
                        // BumperCars/PlayerCarBalloon1 up to BumperCars/RivalCar2Balloon3.
                        balloons[b] = Template("BumperCars/" + cars[i] + "Balloon" + (b + 1), "UnityEngine.MeshRenderer", "UnityEngine.SphereCollider",
                            "Callarix.BumperCars.BumperCarsBalloonFollow", "Callarix.BumperCars.BumperCarsBalloonCollisions");
                        // The balloon spheres are triggers, so a hit is reported as a trigger
                        // contact and not a collision.
                        balloons[b].GetComponent<SphereCollider>().isTrigger = true;
                    }
                    Set(car, "Callarix.BumperCars.BumperCarsCarMovement", "balloonObjects", balloons);
                    // The start amount follows the array length, which is 3.
                    Set(car, "Callarix.BumperCars.BumperCarsCarMovement", "balloonStartAmount", balloons.Length);
                    // Unity serializes the hidden public list too, as an empty one.
                    Type list = typeof(System.Collections.Generic.List<>).MakeGenericType(game.GetType("Callarix.BumperCars.BumperCarsBalloonCollisions"));
                    // MakeGenericType builds List<BumperCarsBalloonCollisions> at run time, and
                    // Activator.CreateInstance makes it empty.
                    Set(car, "Callarix.BumperCars.BumperCarsCarMovement", "balloons", Activator.CreateInstance(list));
                    // The car is stored in slot i of the BumperCarsCarMovement[] array, in the
                    // same order as cars.
                    all.SetValue(car.GetComponent(carType), i);
                }
                // The controller receives all three cars only after each one has been fully set
                // up.
                Set(controller, "Callarix.BumperCars.BumperCarsController", "cars", all);
            });
        }
    }
}
