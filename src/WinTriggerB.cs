/*
 * Holds an assignable 2D collider and receives trigger-enter events without acting on them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinTriggerB : MonoBehaviour {

    public Collider2D other;

	void OnTriggerEnter2D(Collider2D col)    
    {
    }
}
