/*
 * Switches from the main camera to a cutscene camera and fires the animator trigger named by the
 * move; Reset_Cam switches back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


/*
NOTES: 
-used to manage match scene animations and cutscenes
 
 */
public class Game_manager : MonoBehaviour
{
    public Camera cam;
    public Camera main_cam;
    public Animator animator;


    public void Cutscene_Cam(string anim)
    {
        cam.gameObject.SetActive(true);
        main_cam.gameObject.SetActive(false);

        // Only "chidori" and "rasengan" set a trigger; any other name still swaps the cameras.
        if (anim == "chidori")
        {
            animator.SetTrigger(anim);
        }

        if (anim == "rasengan")
        {
            animator.SetTrigger(anim);
        }
    }

    void Reset_Cam()
    {
        cam.gameObject.SetActive(false);
        main_cam.gameObject.SetActive(true);
    }
}
