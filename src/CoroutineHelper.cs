/*
 * Runs coroutines for code that is not a MonoBehaviour itself (static managers, plain classes).
 * The one instance is made on first use, on its own object kept across scene loads, so the
 * coroutines it runs survive scene changes.
 */
using UnityEngine;

public class CoroutineHelper : MonoBehaviour
{
    private static CoroutineHelper instance;

    public static CoroutineHelper Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a new one is made after a reset.
            if (instance == null)
            {
                GameObject holder = new GameObject("CoroutineHelper");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<CoroutineHelper>();
            }
            return instance;
        }
    }
}
