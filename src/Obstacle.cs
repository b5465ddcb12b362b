/*
 * On contact with a Player-tagged collider, reports a loss to the manager and then disables its
 * own collider so later contacts report nothing.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.CompareTag("Player"))
        {
            PartyBumperCarsManager.Instance.LoseGame();
            GetComponent<Collider>().enabled = false;
        }
    }
}
