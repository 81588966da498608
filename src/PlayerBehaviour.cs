/*
 * Moves the active character from arrow-key input, records work, and lets the character the
 * monster follows hide. Each Update reads activeCharacter from the Swapper, then handles the work
 * key, the hiding countdown, the hide key, the cooldown, and finally movement and animation, in
 * that order. Early returns cut off the later steps. Animator parameters on this object's Animator
 * carry the active character's number, such as moveX_2.
 */
using UnityEngine;
using Pathfinding;

public class PlayerBehaviour : MonoBehaviour {

    public float speed;
    public double[] workDone;
    float hidingTime, hidingCooldown;
    int hidingCharacter;
    GameObject monster;
    Animator anim;
    bool playerMoving;
    Vector2 lastMove;

	// Use this for initialization
	void Start () {
        workDone = new double[4];
        speed = 5;
        hidingCharacter = 0;
        hidingTime = 0;
        anim = GetComponent<Animator>();  
    }

    // Update is called once per frame
    void Update () {
        playerMoving = false;
        int activeCharacter = GameObject.Find("EventSystem").GetComponent<Swapper>().activeCharacter;
        
        if(Input.GetKey(KeyCode.RightShift))
        {
            // Work only counts for the character the monster follows. For any other active
            // character, the whole frame does nothing while RightShift is held.
            if(activeCharacter!=GameObject.Find("EventSystem").GetComponent<Swapper>().followedByMonster) return ;
            // This adds 0.003 per frame, not per second, into slot activeCharacter-1, so
            // characters 1 to 4 map to indices 0 to 3. At 60 frames per second that is 0.18 per
            // second. Returning here also pauses the hide countdown and the cooldown.
            workDone[activeCharacter-1] += 0.003;
            return ;
        }
        
        if(hidingCharacter!=0)
        {
            hidingTime -= Time.deltaTime;
            // Once the 5 s run out, the character becomes opaque again and hidingCharacter returns
            // to 0, meaning nobody hides. The monster then targets whichever character Swapper now
            // marks as followed.
            if(hidingTime <= 0)
            {
                Color col = GameObject.Find("Character"+hidingCharacter).GetComponent<SpriteRenderer>().color;
                col.a = 1;
                GameObject.Find("Character"+hidingCharacter).GetComponent<SpriteRenderer>().color = col;
                
                hidingCharacter = 0;
                /*
                Monster can start following the character again 
                after hiding time is over
                */
                GameObject.Find("Monster").GetComponent<AIDestinationSetter>().target = GameObject.Find("Character"+GameObject.Find("EventSystem").GetComponent<Swapper>().followedByMonster).transform;
            }
        }        

        //hide from monster: 
        if(Input.GetKey(KeyCode.S) && hidingCooldown <= 0)
        {
            // hidingCooldown starts at its default of 0, so the first hide is available at once.
            // Both timers drop on the same frames, and 15 s exceeds the 5 s hide, so a hide ends
            // before the next can start.
            hidingTime = 5;
            hidingCharacter = GameObject.Find("EventSystem").GetComponent<Swapper>().followedByMonster;
            hidingCooldown = 15;

            //monster need to lose character view for AI to reset
            monster = GameObject.Find("Monster");
            // Pointing the monster at its own transform halts its pursuit until the countdown
            // retargets it.
            monster.GetComponent<AIDestinationSetter>().target = monster.transform;

            Color col = GameObject.Find("Character"+hidingCharacter).GetComponent<SpriteRenderer>().color;
            col.a = 0.5f;
            GameObject.Find("Character"+hidingCharacter).GetComponent<SpriteRenderer>().color = col;
        }

        //hide cooldown between 2 characters hiding for not infinitly hiding
        hidingCooldown -= Time.deltaTime;
      
        Rigidbody2D posCharac = GameObject.Find("Character"+activeCharacter).GetComponent<Rigidbody2D>();
        
        /*
        if character hiding ==> no move available
        ==> 1 character at a time
        */
        if(activeCharacter == hidingCharacter)
            return;

        //gestion deplacement
        if(Input.GetKey(KeyCode.LeftArrow))
        {
            // Only one arrow is honoured per frame, checked in the order left, right, up, down. At
            // speed 5 and 60 frames per second, a step is about 0.083 units.
            posCharac.MovePosition(posCharac.position+ Vector2.left * speed * Time.deltaTime);
            playerMoving = true;
            lastMove = new Vector2(Input.GetAxisRaw("Horizontal"), 0);
        }
        else if(Input.GetKey(KeyCode.RightArrow))
        {
            posCharac.MovePosition(posCharac.position+ Vector2.right * speed * Time.deltaTime);
            playerMoving = true;
            lastMove = new Vector2(Input.GetAxisRaw("Horizontal"), 0);
        }
        else if(Input.GetKey(KeyCode.UpArrow))
        {
            posCharac.MovePosition(posCharac.position+ Vector2.up * speed * Time.deltaTime);
            playerMoving = true;
            lastMove = new Vector2(0, Input.GetAxisRaw("Vertical"));
        }
        else if(Input.GetKey(KeyCode.DownArrow))
        {
            posCharac.MovePosition(posCharac.position+ Vector2.down * speed * Time.deltaTime);
            playerMoving = true;
            lastMove = new Vector2(0, Input.GetAxisRaw("Vertical"));
        }
        
        // Raw axes reach the animator even on frames with no arrow pressed, while lastMove keeps
        // its value from the last frame an arrow moved the character.
        anim.SetFloat("moveX_"+activeCharacter, Input.GetAxisRaw("Horizontal"));
        anim.SetFloat("moveY_"+activeCharacter, Input.GetAxisRaw("Vertical"));
        anim.SetBool("PlayerMoving_"+activeCharacter, playerMoving);
        anim.SetFloat("LastMoveX_"+activeCharacter, lastMove.x);
        anim.SetFloat("LastMoveY_"+activeCharacter, lastMove.y);
    }
}
