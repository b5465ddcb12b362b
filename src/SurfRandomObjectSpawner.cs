/*
 * Keeps a pool of surf segments, moves the active ones upward as one chain and recycles each one
 * as it finishes. Start deactivates every pooled segment and lists it as inactive, and
 * SpawnStartingSegments lays out the first ones. When a segment finishes its obstacles it calls
 * Despawn, which returns it to the pool. While Running, Despawn also spawns a random replacement
 * at the spawner and raises the shared speed every few spawns.
 */
using System.Collections.Generic;
using UnityEngine;

public class SurfRandomObjectSpawner : Singleton<SurfRandomObjectSpawner>
{
    bool running;

    List<SurfSegment> activeSegments = new List<SurfSegment>();
    List<SurfSegment> inactiveSegments = new List<SurfSegment>();
    
    [SerializeField]
    List<GameObject> segmentPoolList;
    
    SurfSegment lastSegmentDestroyed;

    #region Inspector variables

    public bool Running {
        get { return running; }
        set {
            running = value;
            foreach (var seg in activeSegments) {
                // Magic here to determine if the background/obstacle sections should be moving
                seg.IsMoving = value;
            }
        }
    }

    [SerializeField]
    float segmentSpeed = 5f;
    
    [SerializeField]
    float segmentSpeedIncrease = 1f;

    [SerializeField]
    int segmentsUntilSpeedIncrease = 3;
    
    [SerializeField]
    float segmentHeight = 2f;

    [SerializeField]
    float spawnBounds = 8f;

    [SerializeField]
    Transform segmentContainer;

    #endregion

    void Start()
    {
        foreach (var obj in segmentPoolList) {
            obj.SetActive(false);
            inactiveSegments.Add(obj.GetComponent<SurfSegment>());
        }

    }
    
    int previousIndex;
    int spawnCount;
    void Update()
    {
        if (activeSegments.Count == 0) {
            return;
        }
        // Only the first active segment is moved by speed; the rest are then placed below it at
        // fixed spacing. With segmentHeight 2 and the head at y 1, the next two sit at -1 and -3.
        activeSegments[0].transform.position += new Vector3(0f, segmentSpeed * Time.deltaTime);

        if (activeSegments.Count > 1) {
            // Each segment is placed one segmentHeight below its predecessor.
            for (int i = 0; i < activeSegments.Count - 1; i++) {
                activeSegments[i + 1].transform.position = activeSegments[i].transform.position - new Vector3(0, segmentHeight);
            }
        }
    }
        
    void SpawnSegment()
    {
        if (inactiveSegments.Count <= 0) {
            return;
        }

        spawnCount++;
        // With segmentsUntilSpeedIncrease 3 and an increase of 1, the 3rd, 6th and 9th spawns
        // raise the speed from 5 to 6, 7 and 8. A value of zero would make the modulo throw.
        if (spawnCount % segmentsUntilSpeedIncrease == 0) {
            segmentSpeed += segmentSpeedIncrease;
        }
            
        SpawnSegmentInternal();
    }

    void SpawnSegmentInternal(Vector3 pos = default(Vector3))
    {
        // The segment just despawned hides itself a moment later (its CleanUp), so it is not
        // handed out again; with no other segment free, this spawn is skipped.
        if (inactiveSegments.Count == 1 && inactiveSegments[0] == lastSegmentDestroyed) {
            return;
        }
        int index;
        // When the last despawned segment is among the candidates, avoiding the previous index
        // needs more than two candidates; otherwise it needs more than one. With three inactive
        // including that segment, both the previous index and that segment are skipped; with two,
        // only that segment is. previousIndex is a list position, not a particular segment.
        bool hasLast = inactiveSegments.Contains(lastSegmentDestroyed);
        do {
            index = Random.Range(0, inactiveSegments.Count);
        } while (index == previousIndex && inactiveSegments.Count > (hasLast ? 2 : 1) || inactiveSegments[index] == lastSegmentDestroyed);

        previousIndex = index;
        
        Debug.Log("Segment Chosen: " + inactiveSegments[index].gameObject.name);
        var segment = inactiveSegments[index];
            
        inactiveSegments.RemoveAt(index);
        activeSegments.Add(segment);
        // A default position means the spawner's own position, so the exact origin cannot be
        // requested.
        segment.Init(segmentSpeed, pos == default(Vector3) ?
            transform.position : // spawn at spawner position
            pos); // spawn at custom position
    }
        
    public void SpawnStartingSegments(int numToSpawn)
    {
        for (int i = 0; i < numToSpawn; i++) {
            // Places segments at the spawner's height and then one segmentHeight lower each: 6, 4,
            // 2 from a spawner at y 6 with height 2. These call SpawnSegmentInternal directly, so
            // they neither count toward nor trigger speed increases.
            var pos = new Vector3(0, transform.position.y - segmentHeight * i);
            SpawnSegmentInternal(pos);
        }
    }

    public void StopMovement()
    {
        foreach (var seg in activeSegments) {
            seg.StopMovement();
        }
    }

    public void Despawn(SurfSegment segment)
    {
        activeSegments.Remove(segment);
        inactiveSegments.Add(segment);

        // Replacements are spawned, and lastSegmentDestroyed updated, only while running.
        if (Running) {
            lastSegmentDestroyed = segment;
            SpawnSegment();
        }
    }
}
