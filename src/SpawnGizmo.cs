/*
 * Editor gizmo: a green box twice shopkinWalkDist wide shows the walk range, with a yellow sphere
 * of radius 1 at the spawn point.
 */
using UnityEngine;

public class SpawnGizmo : MonoBehaviour
{
    [SerializeField]
    float shopkinWalkDist;

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawCube(transform.position, new Vector3(shopkinWalkDist * 2, 0.5f, 1)); //half random range. 1 is wall distance
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 1f);
    }
}
