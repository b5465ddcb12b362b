// The host's commands: what the player, the event system and the physics engine hand the game.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class Commands
    {
        // Runs one command line; false on quit.
        public static bool Run(string line, TextWriter output)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;
            switch (words[0])
            {
                case "quit":
                    return false;
                case "frames":
                    StandIn.Player.Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
                    break;
                case "click":
                    WithObject(words, 1, output, go => Click(go, output));
                    break;
                case "uidrag":
                    // A finger drawn across a UI object, in pixels.
                    WithObject(words, 1, output, go =>
                    {
                        Vector2 from = go.transform.position;
                        StandIn.Pointer.Drag(go, from, from + new Vector2(Number(words[2]), Number(words[3])));
                    });
                    break;
                case "tilt":
                    // The phone tilted sideways (-1 left to 1 right), lying face up.
                    StandIn.InputFeed.SetAcceleration(new Vector3(Number(words[1]), 0f, -1f));
                    break;
                case "send":
                    WithObject(words, 1, output, go =>
                    {
                        if (words.Length > 3)
                            go.SendMessage(words[2], Argument(words[3]), SendMessageOptions.DontRequireReceiver);
                        else
                            go.SendMessage(words[2], SendMessageOptions.DontRequireReceiver);
                    });
                    break;
                case "type":
                    WithObject(words, 1, output, go => Type(go, string.Join(" ", words.Skip(2))));
                    break;
                case "hit":
                    // The contact as the physics engine reports it: entered, then one step touching.
                    WithObject(words, 1, output, a => WithObject(words, 2, output, b =>
                    {
                        StandIn.Contacts.Hit(a, b);
                        StandIn.Contacts.Stay(a, b);
                    }));
                    break;
                case "touch":
                    StandIn.InputFeed.Touch(Number(words[1]), Number(words[2]));
                    break;
                case "drag":
                    // With an object named after the points, the press lands on its collider; the
                    // objects named after that are the colliders the drag's rays meet on its way.
                    for (int i = 6; i < words.Length; i++)
                        WithObject(words, i, output, StandIn.Contacts.RayHit);
                    if (words.Length > 5)
                        WithObject(words, 5, output, StandIn.Pointer.PressOn);
                    StandIn.InputFeed.Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
                    break;
                case "texts":
                    foreach (var text in StandIn.Texts.All())
                        output.WriteLine(text.Item1.name + ": " + text.Item2);
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        // A tap on the object, which the event system handles in a frame's Update; what covers it
        // or leaves it untaken is written to the output.
        public static void Click(GameObject go, TextWriter output) => StandIn.Player.Frame(() =>
        {
            Panel cover = CoveringPanel(go);
            if (cover != null)
                output.WriteLine(cover.name + " covers " + go.name + " and takes the tap");
            else if (!Tap(go))
                output.WriteLine("nothing took the click on " + go.name);
        });

        // A tap on the object: the event system's pointer events or, when none takes it, for an object
        // with a collider, the touch at its place on screen whose ray the physics engine reports hitting it.
        // A larger collider that encloses the object's (a wrapper over a shop) meets the ray first.
        static bool Tap(GameObject go)
        {
            Collider own = go.GetComponent<Collider>();
            Collider cover = own == null ? null : UnityEngine.Object.FindObjectsOfType<Collider>().FirstOrDefault(c => c != own && c.enabled
                && c.bounds.Contains(own.bounds.min) && c.bounds.Contains(own.bounds.max) && c.bounds.size.sqrMagnitude > own.bounds.size.sqrMagnitude);
            if (cover != null)
                go = cover.gameObject;
            if (StandIn.Pointer.Click(go))
                return true;
            if (go.GetComponentInChildren<Collider>() == null && go.GetComponentInChildren<Collider2D>() == null)
                return false;
            StandIn.Contacts.ClearRayHits();
            StandIn.Contacts.RayHit(go);
            Camera camera = Camera.main;
            Vector3 point = camera != null ? camera.WorldToScreenPoint(go.transform.position) : go.transform.position;
            StandIn.InputFeed.Touch(point.x, point.y);
            return true;
        }

        // An open panel that fills the screen over the object (one after the panel the object sits in,
        // in the canvas's hierarchy order, which is the order Unity draws and hit-tests them in; or
        // any for an object outside the panels); the HUD and the widgets on the screen's edge leave
        // the rest of the screen free.
        static Panel CoveringPanel(GameObject go)
        {
            if (PanelManager.Instance == null)
                return null;
            var shown = (System.Collections.Generic.List<Panel>)typeof(PanelManager).GetField("activePanels", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PanelManager.Instance);
            Panel[] panels = PanelManager.Instance.GetComponentsInChildren<Panel>();
            Panel own = go.GetComponentInParent<Panel>();
            int above = own == null ? 0 : panels.Contains(own) ? Array.IndexOf(panels, own) + 1 : panels.Length;
            return panels.Skip(above).LastOrDefault(p => shown.Contains(p) && !SceneTable.ScreenEdgePanels.Contains(p.GetType().Name) && !go.transform.IsChildOf(p.transform));
        }

        // What the on-screen keyboard does: the field takes the text.
        static void Type(GameObject go, string text)
        {
            var field = go.GetComponent<StandIn.TextField>();
            if (field != null)
                field.text = text;
        }

        // An active object by name (or path); NAME#N is the N-th active object of that name, from 1.
        public static GameObject Find(string name)
        {
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int nth))
                return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name.Substring(0, hash)).Skip(nth - 1).FirstOrDefault();
            GameObject found = GameObject.Find(name);
            if (found != null)
                return found;
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
        }

        // A fault in the game's handler is logged, as the engine does, and the program goes on.
        static void WithObject(string[] words, int index, TextWriter output, Action<GameObject> action)
        {
            string name = words.Length > index ? words[index].Replace('+', ' ') : "";
            GameObject go = Find(name);
            if (go == null)
                output.WriteLine("no active object named " + name);
            else
            {
                try { action(go); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        static object Argument(string word)
        {
            if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
                return i;
            if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
                return f;
            return word;
        }
    }
}
