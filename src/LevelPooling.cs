/*
 * Builds a pool of LevelSegment copies for each run. StartGame destroys copies left from a
 * previous run, instantiates one inactive copy of each pooled prefab under segmentsParent, and
 * activates the first copy at the origin. RecycleSegment moves an active copy back to the inactive
 * list and lowers the spawn count. Instance is set in Awake and cleared on destroy only if it
 * still points at this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelPooling : MonoBehaviour
{
	[SerializeField] private List<LevelSegment> segmentPool;

	private List<LevelSegment> inactiveSegments;
	private List<LevelSegment> activeSegments; 

	[SerializeField] private Transform segmentsParent;

	private int currentSpawns;
	[SerializeField] private int maximumSpawns = 5;
	[SerializeField] private float minimumGapDistance = 3;
	[SerializeField] private float maximumGapDistance = 10;

	public static LevelPooling Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void StartGame() 
	{
		// activeSegments is null only before the first StartGame, so the teardown is skipped then.
		if (this.activeSegments != null)
		{
			for (int i = this.inactiveSegments.Count - 1; i >= 0; i--)
			{
				Destroy(inactiveSegments[i].gameObject);
			}

			for (int i = this.activeSegments.Count - 1; i >= 0; i--)
			{
				Destroy(activeSegments[i].gameObject);
			}

			GC.Collect();
		}

		this.inactiveSegments = new List<LevelSegment>();
		this.activeSegments = new List<LevelSegment>();
		GC.Collect();

		this.currentSpawns = 0;

		foreach (var segment in this.segmentPool)
		{
            // Deactivating the prefab first makes each copy start inactive, since Instantiate
            // keeps the source's active state; the pooled prefabs stay inactive afterward.
            segment.gameObject.SetActive(false);
			this.inactiveSegments.Add(GameObject.Instantiate(segment, this.segmentsParent));
        }


		// Spawn first segment
		if (this.inactiveSegments.Count > 0)
		{
			this.inactiveSegments[0].transform.position = Vector3.zero;

			this.activeSegments.Add(this.inactiveSegments[0]);
			this.inactiveSegments.RemoveAt(0);
			this.activeSegments[0].transform.position = Vector3.zero;
			this.activeSegments[0].gameObject.SetActive(true);
		    this.currentSpawns++;
        }

		// Fills up to maximumSpawns; stops early once NextSegment no longer raises currentSpawns.
		while (this.currentSpawns <= this.maximumSpawns)
		{
			int spawnsBefore = this.currentSpawns;
            this.NextSegment();
			if (this.currentSpawns == spawnsBefore)
				break;
		}
    }

	public void Reset() { }

	private void NextSegment()
	{
		
    }

	public void RecycleSegment(LevelSegment segment)
	{
		// The Contains check keeps a segment that is not active from being added to the inactive
		// list twice or lowering the count again.
		if (this.activeSegments.Contains(segment))
		{
			segment.gameObject.SetActive(false);
			this.inactiveSegments.Add(segment);
			this.activeSegments.Remove(segment);
			this.currentSpawns--;
		}

		NextSegment();
	}
}
