// The host's commands: what the player, the event system and the physics engine hand the game.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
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
                    WithObject(words, 1, output, go =>
                    {
                        if (!StandIn.Pointer.Click(go))
                            output.WriteLine("nothing took the click on " + go.name);
                    });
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
                case "hit":
                    WithObject(words, 1, output, a => WithObject(words, 2, output, b => StandIn.Contacts.Hit(a, b)));
                    break;
                case "touch":
                    StandIn.InputFeed.Touch(Number(words[1]), Number(words[2]));
                    break;
                case "drag":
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

        // An active object by name (or path), as the event system would find it on screen.
        public static GameObject Find(string name)
        {
            GameObject found = GameObject.Find(name);
            if (found != null)
                return found;
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
        }

        static void WithObject(string[] words, int index, TextWriter output, Action<GameObject> action)
        {
            string name = words.Length > index ? words[index].Replace('+', ' ') : "";
            GameObject go = Find(name);
            if (go == null)
                output.WriteLine("no active object named " + name);
            else
                action(go);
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
