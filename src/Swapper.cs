/*
 * Tracks which of the four characters, Character1 to Character4, the player controls and which one
 * the monster follows. Space hands both roles to the nearest other character once. Q and D cycle
 * control forward and backward, with the camera following. Each frame, the controlled character
 * gets sorting order 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Swapper : MonoBehaviour {

    float maxDistance;
    public int activeCharacter;
    public int followedByMonster;
    public bool canSwitch;

    void Start () {
        canSwitch = true;
        maxDistance = 10;
        activeCharacter = 1;
        followedByMonster = 1;
    }	

    void Update () {
        // canSwitch turns false after a swap and nothing here sets it back, so the Space swap
        // happens once.
        if(Input.GetKeyDown(KeyCode.Space)&&canSwitch)
        {
            // Returning early also skips the Q and D handling and the sorting-order update for
            // this frame.
            if(activeCharacter!=followedByMonster) return;
            activeCharacter = GetNearestCharacter();
            followedByMonster = activeCharacter;
            Debug.Log("Before");
            Debug.Log("After");

            canSwitch = false;
        }

        if(Input.GetKeyDown(KeyCode.Q))
        {
            // Q wraps 4 to 1 and D wraps 1 to 4, so activeCharacter stays within 1 to 4.
            if(activeCharacter==4) activeCharacter=1;
            else activeCharacter++;
            GameObject.Find("Main Camera").GetComponent<CameraController>().setPlayer(GameObject.Find("Character"+activeCharacter));
        }
        if(Input.GetKeyDown(KeyCode.D))
        {
            if(activeCharacter==1) activeCharacter=4;
            else activeCharacter--;
            GameObject.Find("Main Camera").GetComponent<CameraController>().setPlayer(GameObject.Find("Character"+activeCharacter));
        }
        GameObject.Find("Character"+activeCharacter).GetComponent<SpriteRenderer>().sortingOrder = 2;
    }

    int GetNearestCharacter()
    {
        int nearestCharacter = -1;
        Vector3 positionPlayer = GameObject.Find("Character"+followedByMonster).transform.position;
        GameObject player = GameObject.Find("Character"+followedByMonster);
        float distance = maxDistance;
        for (int i = 1; i <= 4; i++)
        {
            GameObject go = GameObject.Find("Character"+i);
            float curDistance = Vector3.Distance(go.transform.position, positionPlayer);
            // A distance of zero skips the followed character itself and any character at exactly
            // its position. The strict comparison keeps the lower index on ties; for example,
            // distances 4 and 7 for characters 2 and 3 give 2.
            if(curDistance != 0 && curDistance < distance)
            {
                distance = curDistance;
                nearestCharacter = i;
            }
        }

        //character 1 left un artefact là où il était
        if (nearestCharacter == -1||distance > maxDistance)
            return followedByMonster;
        
        // On a swap, the old character drops to sorting order 1 and an artefact is created from
        // it. The camera then moves to the object named Artefact(Clone).
        player.GetComponent<SpriteRenderer>().sortingOrder = 1;
        GameObject.Find("EventSystem").GetComponent<Artefact>().createArtefact(player);
        GameObject.Find("Main Camera").GetComponent<CameraController>().setPlayer(GameObject.Find("Artefact(Clone)"));
        return nearestCharacter;
    }
}
