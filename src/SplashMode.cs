/*
 * Fades the splash image from transparent to opaque over one second, then loads the scene at build
 * index level 1.5 seconds after start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashMode : MonoBehaviour {

    public Image splash;
    public int level;

    IEnumerator Start()
    {
        splash.canvasRenderer.SetAlpha(0.0f);
        InComming();

        yield return new WaitForSeconds(1.5f);
        
        SceneManager.LoadScene(level);
    }

    void InComming()
    {
        splash.CrossFadeAlpha(1.0f,1.0f,false);
    }
}
