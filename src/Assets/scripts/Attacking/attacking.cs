/*
 * Runs one fighter's input and melee hits. Each frame it forwards to the sibling Movesets' player
 * 1 or player 2 controls while the fighter is alive. The trigger callbacks record whether another
 * "character" is inside this object's trigger, and DealDamage then KnockBack act on that opponent.
 * DealDamage must run first, since it is what fills enemy.
 */
using UnityEngine;

public class attacking : MonoBehaviour
{
    public stats1 stats;
    public stats1 enemy;
    private Movesets moves;
    public int player_num;
    private Collider2D col;
    private bool enemyDetected = false;
    public bool hitting;
    public float delay = 0.5f;



    private void Awake()
    {
        stats = GetComponent<stats1>();
        moves = GetComponent<Movesets>();
    }

    private void Update()
    {
        if (player_num == 1 && !stats.is_Dead)
        {
            moves.p1_controls();
        }

        if (player_num == 2 && !stats.is_Dead)
        {
            moves.p2_controls();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "character")
        {
            col = collision;
            enemyDetected = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "character")
        {
            enemyDetected = false;
            enemy = null;
        }
    }

    public void play_hit_sound()
    {
        // Integer Random.Range excludes the max, so rand is 1 or 2 and the clip name ends in
        // "hit1" or "hit2".
        int rand = Random.Range(1, 3);
        FindObjectOfType<Audiomanager>().Play(stats._name + "hit" + rand);
    }

    public void KnockBack()
    {
        if (enemy != null)
        {
            enemy.canmove = false;
            enemy.animator.SetTrigger("knocked");
            // A quaternion y of zero means no turn about Y, so direction 1 is used when facing the
            // default way and 2 when turned.
            if (transform.rotation.y == 0)
            {
                enemy.movement.k_back_dir = 1;
            }
            else
            {
                enemy.movement.k_back_dir = 2;
            }

            enemy.movement.knockedback = true;
        }
        
    }

    public void DealDamage()
    {
        if (enemyDetected == true)
        {
            // enemy is looked up from the last collider that entered, so it reflects whichever
            // character touched most recently.
            enemy = col.GetComponent<stats1>();
            if (enemy.Can_Be_damaged)
            {
                stats.Special_count++;
                stats.Just_Got_point = true;
                hitting = true;
                enemy.TakeHits(stats.damage);

            }

        }
    }
}
