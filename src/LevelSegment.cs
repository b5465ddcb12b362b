/*
 * Moves a group of child surf objects upward along world y at a shared speed. Start collects each
 * direct child's SurfObject, and Init passes the segment's speed on to every collected child.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSegment : SurfObject
{
    private List<SurfObject> children;

    private void Awake()
    {
        children = new List<SurfObject>();
    }

    private void Start()
    {
        children = new List<SurfObject>();

        // Iterating a Transform yields only its immediate children, so grandchildren are not
        // collected.
        foreach (Transform t in this.transform)
        {
            children.Add(t.GetComponent<SurfObject>());
        }
    }

    public override void Init(float speed, Vector3 initialPosition = new Vector3())
    {
        base.Init(speed);

        this.speed = speed;

        foreach (SurfObject obj in children)
        {
            obj.Init(speed);
        }
    }

    protected override void Update()
    {
        if (!isMoving)
            return;

        // Adds speed units of y per second while isMoving. Init sets that flag and
        // SurfObject.CleanUp clears it.
        this.transform.position += new Vector3(0, speed * Time.deltaTime);   
    }

    protected override void OnTriggerEnter(Collider collision)
    {
        if (collision.CompareTag("Bounds"))
        {
        }

        base.OnTriggerEnter(collision);
    }
}
