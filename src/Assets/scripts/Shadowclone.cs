/*
 * When it collides with a character-tagged object that isn't the linked Movesets object, hands
 * that object's stats1 to the Movesets, sets rasenganDetect, zeroes its speed and sets
 * In_CutScene.
 */
using UnityEngine;

public class shadowClone : MonoBehaviour
{
    public Movesets naruto;

    public stats1 enemy_;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Comparing against naruto.gameObject keeps the clone from targeting its own Movesets
        // object.
        if (collision.gameObject.tag == "character" && collision.gameObject != naruto.gameObject)
        {
            
                
                enemy_ = collision.collider.GetComponent<stats1>();
                naruto.rasenganDetect = true;
                naruto.enemy = collision.collider.GetComponent<stats1>();
                naruto.enemy.speed = 0f;
                naruto.enemy.In_CutScene = true;
                
                

            

        }
    }

}
