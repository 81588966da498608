using UnityEngine;

/// <summary>
/// Leaves the artefact prefab where the chased character stood when the chase moved off it.
/// </summary>
public class Artefact : MonoBehaviour {

    public GameObject artefact;

    public void createArtefact(GameObject player)
    {
        // Instantiate names the copy "Artefact(Clone)", the name Swapper looks up for the camera.
        GameObject clone = Instantiate(artefact);
        clone.transform.position = player.transform.position;
    }
}
