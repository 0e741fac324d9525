/*
 * A projectile that, on hitting a character other than parent_, deals firedamage once, knocks it
 * back and triggers its explode animation; hitting anything not named ground also explodes it, and
 * BurnOut removes it.
 */
using UnityEngine;


/*
 notes:
    -terminates on collision with other objects
 */
 
public class fireball1 : MonoBehaviour
{
    public GameObject parent_; //parent GameObject
    private attacking atk; //parent script
    private Collider2D coll; //collider
    private float firedamage = 10f;
    /// <summary>
    /// Stays 0 until the first damaging hit, then 1, so later contacts do no damage.
    /// </summary>
    private int hit;

    void Start()
    {
        atk = parent_.GetComponent<attacking>();
        coll = GetComponent<Collider2D>();
    }

    private void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.tag == "character" && c.gameObject != parent_)
        {
            coll.isTrigger = true;
            stats1 enemy = c.transform.GetComponent<stats1>();

            if (enemy.Can_Be_damaged && hit == 0)
            {
                enemy.TakeDamage(firedamage);
                KnockBack(enemy);
                hit = 1;
            }

            GetComponent<Animator>().SetTrigger("explode");
        }
        else if(c.gameObject.name != "ground")
        {
            GetComponent<Animator>().SetTrigger("explode");
        }
       
    }

    private void KnockBack(stats1 enemy)
    {
        enemy.animator.SetTrigger("knocked");
        // rotation.y is a quaternion component, 0 when unrotated about Y, so direction 1 means
        // unflipped and 2 means any Y rotation.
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

    public void BurnOut()
    {
        Destroy(gameObject);
    }
}
