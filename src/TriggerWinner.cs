/*
 * Reacts to this object entering a 2D trigger. Touching Exit loads scene 5 when Character4's
 * workDone entries sum to at least 3.5, and scene 2 otherwise. Any other trigger loads scene 3 if
 * this object is the character the monster follows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriggerWinner : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)    
    {
        if(other.gameObject.name == "Exit")
        {
            if(isFull()) SceneManager.LoadScene(5);
            else SceneManager.LoadScene(2);
        }
        else if(this.gameObject.name == "Character"+GameObject.Find("EventSystem").GetComponent<Swapper>().followedByMonster)
        {  
            SceneManager.LoadScene(3);
        }
    }

    bool isFull()
    {
        double sum = 0;
        GameObject character = GameObject.Find("Character4");
        PlayerBehaviour perso = character.GetComponent<PlayerBehaviour>();

        foreach (double wd in perso.workDone)
        {
            sum += wd;
        }
        Debug.Log(sum);

        if(sum >= 3.5)
            return true;
        return false;

    }
}
