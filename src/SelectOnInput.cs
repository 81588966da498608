/*
 * Gives selectedObject the UI selection the first time vertical input arrives after each enable.
 * OnDisable clears the flag, so the next enable repeats this.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectOnInput : MonoBehaviour {

    public EventSystem eventSystem;
    public GameObject selectedObject;

    private bool buttonSelected;

    void Start()
    {

    }

    void Update()
    {
        if(Input.GetAxisRaw("Vertical") != 0 && buttonSelected == false)
        {
            eventSystem.SetSelectedGameObject(selectedObject);
            buttonSelected = true;
        }
    }

    void OnDisable()
    {
        buttonSelected = false;
    }
}
