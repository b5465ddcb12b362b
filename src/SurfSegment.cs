/*
 * A pooled group of surf objects that moves as one unit under the spawner and tracks when all of
 * its obstacles are done. Init resets position, speed and counters and re-inits each child. Each
 * obstacle that reaches the bounds calls OnChildFinished. When the count reaches the number of
 * obstacles, the segment returns itself to the spawner and hides after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SurfSegment : SurfObject
{
    List<SurfObject> children;

    bool firstInit = true;
    int obstacleCount;
    int finishedCount;

    protected void Start()
    {
        // The child list and obstacle count are built only once. Init calls this early because the
        // spawner deactivates pooled segments before Unity runs Start on them, and the guard stops
        // Unity's later Start call from counting obstacles twice.
        if (!firstInit) {
            return;
        }

        children = new List<SurfObject>();
        foreach (Transform tr in transform) {
            children.Add(tr.GetComponent<SurfObject>());
            if (tr.GetComponent<SurfObstacle>() != null) {
                obstacleCount++;
            }
        }

        firstInit = false;
    }

    public override void Init(float speed, Vector3 initialPos = default(Vector3))
    {
        if (firstInit) {
            Start();
        }
        // Compares the initialPos argument to decide whether to use the passed position.
        transform.localPosition = initialPos == default(Vector3) ? Vector3.zero : initialPos;
        gameObject.SetActive(true);
        this.speed = speed;

        isMoving = true;
        finishedCount = 0;

        foreach (var child in children) {
            // it should init based on its own localPos
            child.Init(speed);
        }

        var particles = GetComponentsInChildren<ParticleSystem>();
        foreach (var particle in particles)
        {
            if (particle.gameObject.name == "CollectEffect")
            {
                particle.gameObject.SetActive(false);
            }
        }
    }
        
    protected override void Update()
    {
        //need to override so it doesn't groove on
    }

    public override void CleanUp()
    {
        Callarix.Surfing.SurfGameController.Instance.SurvivedWave();
        // SurvivedWave is reported on every CleanUp call, while hiding waits one second.
        StartCoroutine(DelaySetActive(1f));
    }

    IEnumerator DelaySetActive(float delay)
    {
        yield return new WaitForSeconds(delay);
        this.gameObject.SetActive(false);
    }

    public void OnChildFinished()
    {
        finishedCount++;
        // With three obstacles, the third report despawns the segment, which may spawn its
        // replacement, and then cleans it up.
        if (finishedCount >= obstacleCount) {
            SurfRandomObjectSpawner.Instance.Despawn(this);
            foreach (var child in children) {
                isMoving = false;
            }

            CleanUp();

            Debug.Log("WAVE ENDED");
        }
    }

    public void StopMovement()
    {
    }
}
