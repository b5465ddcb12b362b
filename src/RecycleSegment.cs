/*
 * Caches the LevelPooling singleton in Start; its trigger handler takes no action.
 */
using UnityEngine;

public class RecycleSegment : MonoBehaviour
{
    private LevelPooling levelPooling;

	// Use this for initialization
	void Start ()
    {
        levelPooling = LevelPooling.Instance;
	}

    private void OnTriggerEnter(Collider segment)
    {
    }
}
