/*
 * Damages the first damageable character it hits other than parent_; other contacts freeze its
 * position.
 */
using UnityEngine;

public class shuriken : MonoBehaviour
{
    private float hit_damage = 15;

    private int hit;
    public GameObject parent_;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "character" && collision.gameObject != parent_)
        {
            stats1 enemy = collision.transform.GetComponent<stats1>();
            // hit stays 1 after the first damage, so later contacts deal none.
            if (enemy.Can_Be_damaged && hit == 0)
            {
                enemy.TakeDamage(hit_damage);
                hit = 1;
            }
        }
        else
        {
            // The else also runs when hitting parent_.
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
        }
        
        
    }

}
