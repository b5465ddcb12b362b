// The scenes of three mini-games: Surfing, Luggage Stack and Memory Match. Each holds its game
// controller, a camera, an event system and the character renderer. What the editor kept as prefabs
// sits under an inactive "Prefabs" root: the game copies them, and the copies are active.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterSurfLuggageMemory() => SurfLuggageMemory.Register();

        // The three scenes and their parts; nested, so the part names stay apart from other areas'.
        static class SurfLuggageMemory
        {
            internal static void Register()
            {
                StandIn.Player.RegisterScene("Callarix_Surfing", () =>
                {
                    // The spawner comes first: its Start fills the pool before the controller's
                    // InitGame lays out the opening waves.
                    GameObject spawner = Root("SurfRandomObjectSpawner", "SurfRandomObjectSpawner");

                    // Four waves, each a segment with two obstacles; a wave is survived when both
                    // have reached the bounds.
                    var segments = new List<GameObject>();
                    for (int i = 1; i <= 4; i++)
                    {
                        GameObject segment = Root("Wave" + i, "SurfSegment");
                        Trigger3D(Child(segment, "Wave" + i + "RockLeft", "SurfObstacle"));
                        Trigger3D(Child(segment, "Wave" + i + "RockRight", "SurfObstacle"));
                        segments.Add(segment);
                    }
                    Set(spawner, "SurfRandomObjectSpawner", "segmentPoolList", segments);

                    GameObject bounds = Root("Bounds");
                    Trigger3D(bounds);
                    bounds.tag = "Bounds";

                    // The board: a 3D trigger tagged "Player" (what the obstacles test for), steered
                    // within three units either side, and the rider who crashes.
                    GameObject board = Root("Surfboard", "Callarix.Surfing.SurfboardController");
                    Trigger3D(board);
                    board.tag = "Player";
                    GameObject rider = Child(board, "Coralee", "UnityEngine.Animator");
                    Set(board, "Callarix.Surfing.SurfboardController", "coraleeAnimator", rider);
                    Set(board, "Callarix.Surfing.SurfboardController", "bounds", new Bounds(Vector3.zero, new Vector3(6, 10, 1)));

                    GameObject coin = Root("GiftCoin", "UICoin");
                    coin.SetActive(false);

                    GameObject controller = Root("SurfGameController", "Callarix.Surfing.SurfGameController");
                    Set(controller, "Callarix.GameController", "game", Scene("Surfing"));
                    // The round has no timer: it ends at the crash.
                    Set(controller, "Callarix.GameController", "scoreUI", ScoreUI("ScoreOnly"));
                    Set(controller, "Callarix.GameController", "coinPrefab", coin);
                    Set(controller, "Callarix.Surfing.SurfGameController", "surfboard", board);
                    Set(controller, "Callarix.Surfing.SurfGameController", "spawner", spawner);
                    GameCamera();
                    GameExtras();
                });

                StandIn.Player.RegisterScene("Callarix_LuggageStack", () =>
                {
                    GameCamera();
                    GameObject prefabs = Prefabs();

                    // The seven luggage shapes in ShapeType order (I, T, O, L, J, S, Z): four unit
                    // squares each around the pivot.
                    var shapes = new[]
                    {
                        Shape(prefabs, "ShapeI", (-1, 0), (0, 0), (1, 0), (2, 0)),
                        Shape(prefabs, "ShapeT", (-1, 0), (0, 0), (1, 0), (0, 1)),
                        Shape(prefabs, "ShapeO", (0, 0), (1, 0), (0, -1), (1, -1)),
                        Shape(prefabs, "ShapeL", (-1, 0), (0, 0), (1, 0), (1, 1)),
                        Shape(prefabs, "ShapeJ", (-1, 1), (-1, 0), (0, 0), (1, 0)),
                        Shape(prefabs, "ShapeS", (-1, 0), (0, 0), (0, 1), (1, 1)),
                        Shape(prefabs, "ShapeZ", (-1, 1), (0, 1), (0, 0), (1, 0)),
                    };

                    // A 10 x 20 board from (0, 0); pieces come in at the top middle.
                    GameObject grid = Root("Grid", "Callarix.Tetris.GridManager");
                    GameObject spawner = Root("Spawner", "Callarix.Tetris.SpawnManager");
                    spawner.transform.position = new Vector3(4, 18, 0);
                    Set(spawner, "Callarix.Tetris.SpawnManager", "shapePrefabs", shapes);
                    GameObject input = Root("InputManager", "Callarix.Tetris.InputManager");
                    GameObject colors = Root("ColorManager", "Callarix.Tetris.ColorManager");
                    GameObject audio = Root("AudioManager", "Callarix.Tetris.AudioManager");
                    GameObject holder = Root("BlockHolder");
                    Root("Belt", "UnityEngine.MeshRenderer", "Callarix.Tetris.ConveyorBelt");

                    GameObject coin = Root("GiftCoin", "UICoin");
                    coin.SetActive(false);

                    GameObject controller = Root("LuggageStackController", "Callarix.Tetris.LuggageStackController");
                    Set(controller, "Callarix.GameController", "game", Scene("LuggageStack"));
                    Set(controller, "Callarix.GameController", "coinPrefab", coin);
                    Set(controller, "Callarix.Tetris.LuggageStackController", "blockHolder", holder.transform);
                    Set(controller, "Callarix.Tetris.LuggageStackController", "gridManager", grid);
                    Set(controller, "Callarix.Tetris.LuggageStackController", "spawnManager", spawner);
                    Set(controller, "Callarix.Tetris.LuggageStackController", "inputManager", input);
                    Set(controller, "Callarix.Tetris.LuggageStackController", "colorManager", colors);
                    Set(controller, "Callarix.Tetris.LuggageStackController", "audioManager", audio);
                    GameExtras();
                });

                StandIn.Player.RegisterScene("Callarix_MemoryMatch", () =>
                {
                    GameCamera();

                    // Eight cards (four pairs) on a canvas; each flips with its animator and shows
                    // the face its pair is given.
                    GameObject canvas = Root("CardCanvas", "UnityEngine.Canvas");
                    var fronts = new Sprite[8];
                    for (int i = 0; i < fronts.Length; i++)
                    {
                        GameObject card = Child(canvas, "Card" + (i + 1), "UnityEngine.UI.Image", "UnityEngine.Animator", "BetterButton", "WildStyleCard");
                        GameObject face = Child(card, "Face", "UnityEngine.UI.Image");
                        Set(card, "WildStyleCard", "image", face);
                        Set(card, "WildStyleCard", "animator", card);
                        fronts[i] = Resources.Load<Sprite>("MemoryMatch/CardFront" + (i / 2 + 1));
                    }

                    GameObject coin = Root("GiftCoin", "UICoin");
                    coin.SetActive(false);

                    GameObject controller = Root("MemoryMatchController", "Callarix.MemoryMatchController");
                    Set(controller, "Callarix.GameController", "game", Scene("MemoryMatch"));
                    Set(controller, "Callarix.GameController", "coinPrefab", coin);
                    Set(controller, "Callarix.MemoryMatchController", "cardFrontSprites", fronts);
                    GameExtras();
                });
            }

            // A luggage shape template: its squares sit at whole-unit offsets from the pivot.
            static GameObject Shape(GameObject prefabs, string name, params (int x, int y)[] squares)
            {
                GameObject shape = Child(prefabs, name, "Callarix.Tetris.Shape", "Callarix.Tetris.ShapeMovementController");
                for (int i = 0; i < squares.Length; i++)
                    Child(shape, "Square" + i, "UnityEngine.SpriteRenderer").transform.localPosition = new Vector3(squares[i].x, squares[i].y, 0);
                return shape;
            }

            // A 3D trigger collider on the object.
            static void Trigger3D(GameObject go)
            {
                go.AddComponent<BoxCollider>().isTrigger = true;
            }
        }
    }
}
