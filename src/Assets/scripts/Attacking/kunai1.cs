/*
 * Stops on a Border; on touching another character that can be damaged and isn't already in a
 * cutscene, it plays a sound, zeroes that character's speed and jumps, and passes it to
 * movesets.clones_cutscene.
 */
using UnityEngine;

public class kunai1 : MonoBehaviour
{
    private Rigidbody2D rb;
    public Movesets movesets;
    public GameObject character_GO;//character gameObject

    private void Update()
    {
        rb = this.GetComponent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.gameObject.tag == "Border")
        {
            // Freezing position pins the kunai where it met the border.
            rb.constraints = RigidbodyConstraints2D.FreezePosition;
        }

        if (c.gameObject.tag == "character" )
        {
            if (c.gameObject != character_GO)
            {
                stats1 enemy = c.transform.GetComponent<stats1>();

                if (enemy.Can_Be_damaged && !enemy.In_CutScene)
                {
                    FindObjectOfType<Audiomanager>().Play("narutoclone");
                    // Set first so that later hits skip this character until the flag is cleared.
                    enemy.In_CutScene = true;
                    enemy.speed = 0; //stop movement
                    enemy.jumpConst = 0; //stop 2nd jump
                    enemy.jumpforce = 0; //stop 1st jump                
                    movesets.clones_cutscene(enemy); //move enemy
                }
            }
            
        }
    }
}
