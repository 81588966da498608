/*
 * Quits the application whenever its public Quit method is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitOnClick : MonoBehaviour {

    public void Quit()
    {
        Application.Quit();
    }
}
