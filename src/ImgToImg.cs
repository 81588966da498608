using UnityEngine;
using System.Collections;

public class ImgToImg : MonoBehaviour {

	// Use this for initialization
	public int nb;
	/// <summary>
	/// Logs Sprite1 to Sprite&lt;nb&gt;; nb of 0 or less logs nothing.
	/// </summary>
	IEnumerator Start () {
		Debug.Log("Nike ta maman !");
		for (int i = 1; i <= nb; i++)
		{
			Debug.Log("Sprite" + i);
			yield return StartCoroutine(Wait());
		}
		
	}
	private IEnumerator Wait()
        {
            
            //yield on a new YieldInstruction that waits for 5 seconds.
            yield return new WaitForSeconds(5);
        }
}
