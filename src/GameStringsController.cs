/*
 * Holds the language name at runtime, kept out of Unity serialization.
 */
using UnityEngine;

public class GameStringsController : MonoBehaviour
{
    public static readonly string ENGLISH = "english";

    [System.NonSerialized]
    public string language;
}
