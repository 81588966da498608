using UnityEngine;
using UnityEngine.UI;

public class UIBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        GameObject character = GameObject.Find("Character1");
        PlayerBehaviour perso = character.GetComponent<PlayerBehaviour>();

        for (int i = 1; i <= 4; i++)
        {
            // Bars read Character1's workDone; fillAmount clamps to 0–1, so values above 1 show
            // full.
            GameObject.Find("Fill"+i).GetComponent<Image>().fillAmount = (float)perso.workDone[i-1];
        }
        
    }
}
