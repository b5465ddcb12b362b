// Stand-in hook (no Unity counterpart): every text on screen, for the host's `texts` command.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace StandIn
{
    public static class Texts
    {
        // Active and enabled Text, TMP_Text and TextMesh components: their object and text.
        public static List<(GameObject gameObject, string text)> All()
        {
            var all = new List<(GameObject gameObject, string text)>();
            foreach (Text t in Object.FindObjectsOfType<Text>())
            {
                if (t.isActiveAndEnabled) all.Add((t.gameObject, t.text));
            }
            foreach (TMP_Text t in Object.FindObjectsOfType<TMP_Text>())
            {
                if (t.isActiveAndEnabled) all.Add((t.gameObject, t.text));
            }
            foreach (TextMesh t in Object.FindObjectsOfType<TextMesh>())
            {
                if (t.gameObject.activeInHierarchy) all.Add((t.gameObject, t.text));
            }
            return all;
        }
    }
}
