/*
 * Moves this object after a target every frame: it keeps the chosen axes fixed, adds an offset,
 * and either jumps to the result or steps toward it.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    [SerializeField] private Transform followTarget;
    [SerializeField] private Vector3 offset;

    [Header("Lock Axis")]
    [SerializeField] private bool X;
    [SerializeField] private bool Y;
    [SerializeField] private bool Z = true;

    [Header("Snap To Axis")]
    [SerializeField] private bool snapX;
    [SerializeField] private bool snapY;
    [SerializeField] private bool snapZ;

    /// <summary>
    /// -1 means jump straight to the computed position; any other value steps toward it at that
    /// many units per second.
    /// </summary>
    [SerializeField] protected float stepSpeed = -1;

    void Start()
    {

    }

    void Update()
    {
        if (followTarget == null)
            return;

        Vector3 pos = offset + new Vector3(X ? transform.position.x : followTarget.position.x,
                                             Y ? transform.position.y : followTarget.position.y,
                                             Z ? transform.position.z : followTarget.position.z);

        if (stepSpeed == -1)
            transform.position = pos;
        else
            transform.position = Vector3.MoveTowards(transform.position, pos, stepSpeed * Time.deltaTime);


        // Snapped axes take the exact computed value after stepping. For example, snapY with a
        // stepSpeed set follows height instantly while x still eases.
        if (snapX || snapY || snapZ)
        {
            transform.position = new Vector3((snapX ? pos.x : transform.position.x),
                                             (snapY ? pos.y : transform.position.y),
                                             (snapZ ? pos.z : transform.position.z));
        }
    }
}
