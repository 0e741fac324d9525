/*
 * Moves one fighter from its player's horizontal axis and jump key, writing the result into the
 * rigidbody velocity. Movesets steers it through usingchidori, cutscene_movement_check and
 * allow_moves, and knockback goes through knockedback, k_back_dir and Recover. A jump moves
 * jumpstate from 0 to 1 on the key, to 2 in StopJump, and back to 0 while touching ground;
 * StartJump and StopJump set and clear the upward force.
 */
using UnityEngine;

public class player_moving : MonoBehaviour
{

    public stats1 stats;


    [SerializeField] private Animator animator;
    [SerializeField] public bool grounded;

    
    public Vector2 move = Vector2.zero;

    public float x;
    
    [SerializeField] public bool hasjumped;

    [SerializeField] public bool usingchidori;

    private Movesets moves;
    private attacking attack_scrip;

    private string control_scheme= "";

    public int fallstate = 0;

    public int jumpstate = 0;

    public float delay = 0.5f;

    public Audiomanager _audio;

    [SerializeField] private Collider2D body_collider;

    public bool cutscene_movement_check;

    public bool prevent_spam;

    

    

    public bool knockedback;

    public bool recovered;

    public int k_back_dir;

    private void Awake()
    {
        attack_scrip = GetComponent<attacking>();

        stats = GetComponent<stats1>();

        moves = GetComponent<Movesets>();
        // Picks the input axis: "Horizontal" for player 1, "Horizontal1" for player 2.
        if(attack_scrip.player_num == 1)
        {
            control_scheme = "Horizontal";
        }
        if(attack_scrip.player_num == 2)
        {
            control_scheme = "Horizontal1";
        }

    }
    private void Update()
    {

        // Only player 1 reads this cursor lock toggle.
        if (Input.GetKeyDown(KeyCode.LeftControl) && attack_scrip.player_num == 1)
        {
            if(Cursor.visible == true)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
        }

        if (!stats.is_Dead)
        {
            
                // Jump and Move run only when stats allow movement and Movesets is neither
                // charging nor blocking; the overrides below run regardless and overwrite move.
                if (stats.canmove && !moves.charging && !moves.blocking)
                {
                Jump();
                Move();
                
                }
            
        }
        if(usingchidori)
        {
            stats.canmove = false;
            // A fixed push of 5.1 along +x, with rotation forced to 0, for as long as the dash
            // lasts.
            move = new Vector2(5.1f, 0);
            x = 0;
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        if(knockedback)
        {
            // k_back_dir 1 pushes +2.5 on x and 2 pushes -2.5; any other value leaves move as it
            // is.
            if(k_back_dir == 1)
            {
                stats.canmove = false;
                move = new Vector2(2.5f, 0);
                x = 0;
            }
            else if (k_back_dir == 2)
            {
                stats.canmove = false;
                move = new Vector2(-2.5f, 0);
                x = 0;
            }
            
            
        }
        // Recover only sets recovered; the knockback is cleared here on the next Update.
        if(recovered)
        {
            
                knockedback = false;
                recovered = false;
                k_back_dir = 0; 
           
        }

        if (cutscene_movement_check && !usingchidori)
        {

            // prevent_spam stays set until allow_moves clears both flags, and p1_controls and
            // p2_controls read no keys meanwhile.
            prevent_spam = true;
            x = 0;
            move = Vector2.zero;
            animator.SetFloat("Speed", 0);
        }
    }

    public void Recover()
    {
        recovered = true;
       
    }
    public void allow_moves()
    {
        prevent_spam = false;
        cutscene_movement_check = false;
    }

    public void Move()
    {
        // Falling without a jump raises gravityScale to 20; touching ground resets it to 1.
        if (!grounded && jumpstate != 1)
        {

            fallstate = 1;

            stats.rb.gravityScale = 20f;

            
            
            
        }

        // hasjumped stays set for 0.5 s after StopJump, and Jump refuses a new jump until it
        // clears.
        if(hasjumped)
        {
            
            
            
                delay -= Time.deltaTime;
            if (delay <= 0)
                {
                   
                    
                    hasjumped = false;
                    delay = 0.5f;
                }
            

        }
        x = Input.GetAxisRaw(control_scheme);

        // Applies the move computed on the previous call, so overrides written later in Update
        // take effect the next time Move runs.
        stats.rb.velocity = move;

        // x is negated: axis -1 gives +speed on x. The y part is the current jumpforce.
        move = new Vector2(-x * stats.speed, stats.jumpforce);


        
        animator.SetFloat("Speed", x);

        animator.SetInteger("jumping", jumpstate);

        animator.SetInteger("falling", fallstate);

        // Facing is locked during cutscenes, the chidori dash and knockback.
        if (x < 0 && !cutscene_movement_check && !usingchidori && k_back_dir == 0)
        {
            transform.rotation = Quaternion.Euler(0, 0,0);
        }
        if (x > 0 && !cutscene_movement_check && !usingchidori && k_back_dir == 0)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        
    }

    public void SwitchCollider( bool switch_to)
    {
        body_collider.isTrigger = switch_to;
    }

    /// <summary>
    /// Only sets jumpstate to 1 for the player's key; the lift comes from jumpforce, which
    /// StartJump sets to jumpConst and StopJump zeroes.
    /// </summary>
    public void Jump()
    {
        if (attack_scrip.player_num == 1)
        {
            if (Input.GetKey(KeyCode.W) && !moves.charging && jumpstate == 0 && !hasjumped && !moves.blocking && !moves.attacking)
            {

                jumpstate =1;
                


            }
        }

        if (attack_scrip.player_num == 2)
        {
            if (Input.GetKey(KeyCode.UpArrow) && !moves.charging && jumpstate == 0 && !hasjumped && !moves.blocking && !moves.attacking)
            {

                jumpstate = 1;



            }
        }
    }
    
    void StartJump()
    {
        // The body collider is a trigger while rising; StopJump turns that off again.
        SwitchCollider(true);
        FindObjectOfType<Audiomanager>().Play(stats._name + "jump");
        stats.jumpforce = stats.jumpConst;

    }

    void StopJump()
    {
        jumpstate = 2;
        SwitchCollider(false);
        stats.jumpforce = 0;
        hasjumped = true;
    }

    /// <summary>
    /// Every frame of contact with a trigger tagged "ground" resets gravity and the jump and fall
    /// states.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            grounded = true;
            stats.rb.gravityScale = 1f;
            jumpstate = 0;
            fallstate = 0;
            animator.SetBool("isGrounded", grounded);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            grounded = false;
            animator.SetBool("isGrounded", grounded);
        }
    }

}
