/*
 * Steers a pathfinding monster toward the character that the Swapper marks as followed, and
 * animates its sprite from how far it moved. Start caches the objects and sets the first target.
 * Each Update measures this frame's displacement from lastPos, retargets while Space is held, then
 * sets the animator parameters suffixed _5.
 */
using UnityEngine;
using Pathfinding;

public class MonsterScript : MonoBehaviour {

    GameObject monster, eventSystem;
    int followedByMonster;
    Animator anim;
    Vector3 lastPos;
    
    void Start()
    {
        monster = GameObject.Find("Monster");
        anim = GameObject.Find("Sprite").GetComponent<Animator>();
        lastPos = monster.transform.position;
        eventSystem = GameObject.Find("EventSystem");
        followedByMonster = eventSystem.GetComponent<Swapper>().followedByMonster;
        monster.GetComponent<AIDestinationSetter>().target = GameObject.Find("Character"+followedByMonster).transform;
    }

    void Update () {

        Vector3 velocity = monster.transform.position - lastPos;
        lastPos = monster.transform.position;

        if(Input.GetKey(KeyCode.Space))
        {
            // This is re-read on every frame Space is held, so the new followedByMonster that
            // Swapper sets on key-down is picked up whichever of the two Update methods Unity runs
            // first.
            followedByMonster = eventSystem.GetComponent<Swapper>().followedByMonster;
            monster.GetComponent<AIDestinationSetter>().target = GameObject.Find("Character"+followedByMonster).transform;
        }

        Debug.Log("velocity(x,y) = "+velocity.x+" / "+velocity.y);
        /*
            multiply by 1 000 so that precison is not annihilated
            stop animation when monster not moving
        */
        if(velocity.x*1000>0.1)
            anim.SetFloat("moveX_5",1);
        else if(velocity.x*1000 < -0.1)
            anim.SetFloat("moveX_5",-1);
        // A move within ±0.0001 units keeps the previous direction value. The moving flag below
        // uses a larger 0.01 threshold on the whole displacement, and the last-move values are
        // forced to 0.
        if(velocity.y*1000>0.1)
            anim.SetFloat("moveY_5",1);
        else if(velocity.y*1000 < -0.1)
            anim.SetFloat("moveY_5",-1);
        
        anim.SetBool("PlayerMoving_5", velocity.magnitude>0.01f);
        anim.SetFloat("LastMoveX_5", 0);
        anim.SetFloat("LastMoveY_5", 0);
        
    }
}
