using UnityEngine;

/// <summary>
/// Keeps the camera over the object given to setPlayer, on its x and y; the camera keeps its own z.
/// </summary>
public class CameraController : MonoBehaviour {

    public GameObject player;

    public void setPlayer(GameObject newPlayer)
    {
        player = newPlayer;
    }

    // After every Update, so the camera shows where the followed object was left this frame.
    void LateUpdate ()
    {
        transform.position = new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);
    }
}
