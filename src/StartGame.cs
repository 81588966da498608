using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Walks Character1 up to y = 0.5, keeping its x and z, then returns control.
/// </summary>
public class StartGame : MonoBehaviour {
    
    GameObject character;
    Animator anim;
    Vector3 target;
    bool walking;

    void Start ()
    {
        character = GameObject.Find("Character1");
        anim = character.GetComponent<Animator>();
        /*
        target is first character's position
        he walk toward it their is no clipping in scene 1
        and he spawn on the first stand
        */
        target.x = character.transform.position.x;
        target.y = 0.5f;
        target.z = character.transform.position.z;

        walking = true;
    }

    void Update ()
    {
        //is walking until it reaches destination
        if(character.transform.position.y<target.y&&walking)
        {
            // Zero speed keeps the arrow keys from moving it during the walk.
            character.GetComponent<PlayerBehaviour>().speed = 0;
            anim.SetFloat("moveY_"+1, -1); //animation only attribute
            // 3 units per second, e.g. from y = -2.5 the walk lasts 1 s.
            character.transform.position = Vector3.MoveTowards(character.transform.position,target,3*Time.deltaTime);
        }
        else 
        {
            // Runs every frame after the walk, holding speed at 5.
            character.GetComponent<PlayerBehaviour>().speed = 5;
            Destroy(GameObject.Find("Artefact_pillier"));
            walking = false; 
        }               
    }
}
