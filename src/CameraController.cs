/*
 * Follows a target at a fixed offset set when SetupCamera is called: 25 units above and 15 units
 * back along z. Moving in LateUpdate places the camera after the frame's Update movement.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    GameObject player;
    Vector3 offset;

    public void SetupCamera(GameObject player)
    {
        this.player = player;
        var playerX = player.transform.position.x;
        var playerY = player.transform.position.y;
        var playerZ = player.transform.position.z;
        transform.position = new Vector3(playerX, playerY + 25, playerZ - 15);
        offset = transform.position - player.transform.position;
    }
    void LateUpdate()
    {
        if (player != null)
        {
            transform.position = player.transform.position + offset;
        }
    }
}
