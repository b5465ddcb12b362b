// The scenes of three mini-games: Sling (TorveDor), Shelf Runner and Invitation Match. Each holds its
// game's controller, an orthographic camera (the screen is 192 pixels a unit, the origin at its
// centre), the character renderer, an event system and the in-game effects layer, and what the
// controller's fields need beyond blank placeholders. Prefabs sit under an inactive "Prefabs" root.
using System;
using System.Linq;
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterSlingShelfInvitation() => SlingShelfInvitation.Register();

        // Nested, so the part names stay apart from other areas'.
        static class SlingShelfInvitation
        {
            internal static void Register()
            {
                // Sling: three levels, one of each difficulty, played in turn. The player drags the
                // ball back from the level's start and lets go; the goal of each level is a collider
                // tagged "Finish" (`hit Player Goal` while the ball flies); a ball that falls away
                // costs a shot.
                StandIn.Player.RegisterScene("Callarix_TorveDor", () =>
                {
                    GameCamera();
                    GameExtras();

                    GameObject player = Root("Player", "UnityEngine.CircleCollider2D", "UnityEngine.AudioSource", "TorveDor.PhysicsObject", "TorveDor.Player");
                    player.tag = "Player";
                    player.GetComponent<CircleCollider2D>().radius = 0.3f;
                    Child(player, "Sprite", "UnityEngine.SpriteRenderer", "UnityEngine.Animator");
                    GameObject raycaster = Child(player, "Raycaster", "TorveDor.GravityRaycaster");
                    Set(raycaster, "TorveDor.GravityRaycaster", "lineWidth", 0.1f);
                    Set(raycaster, "TorveDor.GravityRaycaster", "playerDeadzone", 1f);
                    Set(player, "TorveDor.PhysicsObject", "gravity", -9.81f);
                    const string ball = "TorveDor.Player";
                    Set(player, ball, "startFreeze", 1f);
                    Set(player, ball, "endFreeze", 0.01f);
                    Set(player, ball, "stretchDistance", 2f);
                    Set(player, ball, "releaseForceScalar", 4f);
                    Set(player, ball, "baseReleaseVelocity", 2f);
                    Set(player, ball, "hitVelocityScalar", 0.6f);
                    Set(player, ball, "projectionRange", 10f);
                    Set(player, ball, "radius", 0.3f);
                    Set(player, ball, "layerMask", (LayerMask)(-1));

                    // The levels, inactive until picked; each has its start and its goal.
                    string[] difficulties = { "Easy", "Medium", "Hard" };
                    for (int i = 0; i < difficulties.Length; i++)
                    {
                        GameObject level = Root(difficulties[i] + "Level", "TorveDor.SlingLevel");
                        Set(level, "TorveDor.SlingLevel", "difficulty", Enum.Parse(game.GetType("TorveDor.LevelDifficulty"), difficulties[i]));
                        Set(level, "TorveDor.SlingLevel", "attempts", 2);
                        GameObject start = Child(level, "Start");
                        start.transform.position = new Vector3(-1f, -2f, 0f);
                        Set(level, "TorveDor.SlingLevel", "startPosition", start);
                        GameObject goal = Child(level, "Goal", "UnityEngine.CircleCollider2D");
                        goal.tag = "Finish";
                        goal.transform.position = new Vector3(1.5f, 1f + i, 0f);
                        level.SetActive(false);
                    }

                    GameObject controller = Root("TorveDorController", "TorveDor.TorveDorController");
                    Set(controller, "Callarix.GameController", "game", Scene("TorveDor"));
                    // The game never sets the HUD's score or runs a timer; its own UI shows the shots.
                    Set(controller, "Callarix.GameController", "scoreUI", ScoreUI("None"));
                    // The level lists are filled from the scene's levels at Start.
                    Type levels = typeof(System.Collections.Generic.List<>).MakeGenericType(game.GetType("TorveDor.SlingLevel"));
                    foreach (string field in new[] { "easyLevels", "mediumLevels", "hardLevels" })
                        Set(controller, "TorveDor.TorveDorController", field, Activator.CreateInstance(levels));
                    foreach (string field in new[] { "num_easy_levels", "num_medium_levels", "num_hard_levels" })
                        Set(controller, "TorveDor.TorveDorController", field, 1);

                    // The sling's screen: the shots left and the panel between levels.
                    GameObject canvas = Root("SlingCanvas", "UnityEngine.Canvas");
                    GameObject ui = Child(canvas, "SlingUI", "SlingUI");
                    Set(ui, "SlingUI", "shotsLeft_TMP", Child(ui, "ShotsLeftText", "TMPro.TextMeshProUGUI"));
                    GameObject transition = Child(ui, "TransitionPanel", "MiniGolfTransitionPanel");
                    transition.SetActive(false);
                    Set(ui, "SlingUI", "transitionPanel", transition);
                });

                // Shelf Runner: three lanes 1.5 units apart; characters and coins come from the right
                // marker and leave at the left one. Three families of three, then two coins (the last
                // family); the player is one of the first three families.
                StandIn.Player.RegisterScene("Callarix_ShelfRunner", () =>
                {
                    GameCamera();
                    GameExtras();
                    GameObject prefabs = Prefabs();

                    GameObject center = Root("LaneCenter");
                    GameObject left = Root("LeftMarker");
                    left.transform.position = new Vector3(-6f, 0f, 0f);
                    GameObject right = Root("RightMarker");
                    right.transform.position = new Vector3(6f, 0f, 0f);

                    GameObject npc = Child(prefabs, "NPC", "UnityEngine.SpriteRenderer", "UnityEngine.BoxCollider2D", "UnityEngine.Rigidbody2D", "ShelfRunner.NPC");
                    GameObject particle = Child(prefabs, "CollectParticle", "UnityEngine.ParticleSystem");

                    GameObject player = Root("Player", "UnityEngine.SpriteRenderer", "UnityEngine.BoxCollider2D", "UnityEngine.Rigidbody2D", "ShelfRunner.Player");
                    player.transform.position = new Vector3(-4f, 0f, 0f);
                    Set(player, "ShelfRunner.Player", "tapInterval", 0.05);

                    string[] names = { "Kooky0", "Kooky1", "Kooky2", "Apple0", "Apple1", "Apple2", "Cupcake0", "Cupcake1", "Cupcake2", "Coin0", "Coin1" };
                    var sprites = names.Select(n => Resources.Load<Sprite>("ShelfRunner/" + n)).ToList();

                    GameObject controller = Root("ShelfRunnerManager", "ShelfRunner.ShelfRunnerManager");
                    const string type = "ShelfRunner.ShelfRunnerManager";
                    Set(controller, "Callarix.GameController", "game", Scene("ShelfRunner"));
                    Set(controller, "Callarix.GameController", "scoreUI", ScoreUI("ScoreOnly"));
                    Set(controller, type, "laneSeparation", 1.5f);
                    Set(controller, type, "laneCenter", center.transform);
                    Set(controller, type, "leftMarker", left.transform);
                    Set(controller, type, "rightMarker", right.transform);
                    Set(controller, type, "npcPrefab", npc.transform);
                    Set(controller, type, "particlePrefab", particle);
                    Set(controller, type, "npcSprites", sprites);
                    Set(controller, type, "familyStartIndexes", new System.Collections.Generic.List<int> { 0, 3, 6, 9 });
                    Set(controller, type, "familySizes", new System.Collections.Generic.List<int> { 3, 3, 3, 2 });
                    Set(controller, type, "player", player);
                });

                // Invitation Match: three mailboxes, each showing one of four figures' mailboxes, and
                // the envelope showing a figure; a button on each mailbox (`click MailboxButton0..2`).
                StandIn.Player.RegisterScene("Callarix_InvitationMatch", () =>
                {
                    GameCamera();
                    GameExtras();

                    string[] figures = { "Kooky", "Apple", "Cupcake", "Lippy" };
                    Sprite[] faces = figures.Select(n => Resources.Load<Sprite>("InvitationMatch/" + n)).ToArray();
                    Sprite[] boxes = figures.Select(n => Resources.Load<Sprite>("InvitationMatch/Mailbox" + n)).ToArray();

                    var renderers = new SpriteRenderer[3];
                    var statuses = new SpriteRenderer[3];
                    for (int i = 0; i < renderers.Length; i++)
                    {
                        GameObject box = Root("Mailbox" + i, "UnityEngine.SpriteRenderer");
                        box.transform.position = new Vector3(-2f + 2f * i, -2f, 0f);
                        renderers[i] = box.GetComponent<SpriteRenderer>();
                        statuses[i] = Child(box, "Status", "UnityEngine.SpriteRenderer").GetComponent<SpriteRenderer>();
                        statuses[i].enabled = false;
                    }
                    GameObject envelope = Root("Envelope");
                    envelope.transform.position = new Vector3(0f, 2f, 0f);
                    GameObject envelopeImage = Child(envelope, "EnvelopeImage", "UnityEngine.SpriteRenderer");

                    GameObject controller = Root("InvitationMatchController", "_Callarix.MiniGames.InvitationMatch.Scripts.InvitationMatchController");
                    const string type = "_Callarix.MiniGames.InvitationMatch.Scripts.InvitationMatchController";
                    Set(controller, "Callarix.GameController", "game", Scene("InvitationMatch"));
                    Set(controller, type, "callarixImages", faces);
                    Set(controller, type, "mailboxes", boxes);
                    Set(controller, type, "mailboxRenderers", renderers);
                    Set(controller, type, "mailboxStatus", statuses);
                    Set(controller, type, "envelopeImage", envelopeImage);
                    Set(controller, type, "envelope", envelope.transform);
                    Set(controller, type, "correct", Resources.Load<Sprite>("InvitationMatch/Correct"));
                    Set(controller, type, "incorrect", Resources.Load<Sprite>("InvitationMatch/Incorrect"));

                    // The buttons over the mailboxes, each wired in the editor to TappedBox(its index).
                    GameObject canvas = Root("InvitationCanvas", "UnityEngine.Canvas");
                    Component target = controller.GetComponent(game.GetType(type));
                    var tapped = target.GetType().GetMethod("TappedBox");
                    for (int i = 0; i < renderers.Length; i++)
                    {
                        int id = i;
                        GameObject button = Child(canvas, "MailboxButton" + i, "UnityEngine.UI.Button");
                        button.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => tapped.Invoke(target, new object[] { id }));
                    }
                });
            }

        }
    }
}
