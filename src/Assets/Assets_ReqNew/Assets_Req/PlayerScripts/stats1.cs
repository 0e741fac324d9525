/*
 * Tracks one fighter's health, energy, special points and hit state, and mirrors them onto the
 * health and energy sliders and point images for whichever player number the attacking component
 * reports. Start caches sibling components, FixedUpdate decays special points, and Update runs hit
 * recovery, the death check, the UI refresh and character identification each frame. TakeHits
 * starts a stun that hit_Logic counts down before movement returns, and TakeDamage plays the hurt
 * animation at most once per stun unless special_Hit is set. Substitute spends energy and, half a
 * second later, moves the fighter to the substitution point.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class stats1 : MonoBehaviour
{
    //STANDARD FIELDS==============
    public float baseJump = 6, jumpConst = 6, jumpforce;
    public float Sub_energy = 25;
    public float health = 100, damage = 2, speed = 3, Energy = 100, base_Damage = 10, baseSpeed = 3, maxEnergy = 100, maxHealth = 100;
    public bool can_use_subctitution = true, Can_Be_damaged = true;
    public float hit_interval = 1.5f, base_hit_interval = 1.5f;
    public Slider p1_H, p1_E;
    public Slider p2_H, p2_E;
    Slider p_E, p_H;
    Transform sub_point;
    public Transform Sub_point1;
    //=============================
    public bool is_Sasuke, Is_Naruto;
    //=========
    int hit_anim_check = 1;
    //=========
    public bool is_Dead;
    public bool canmove = true;
    public int hit_stage;
    //=========
    public attacking scrip;
    public player_moving movement;
    //MISC
    public bool In_CutScene, CanUseSpecial_Ult;
    public bool special_Hit;
    public int Special_count;
    public Image P1_points, P2_points;
    public int max_sp = 1;
    public float point_decrease_delay = 3;
    //ui==============
    public Image[] P1_points_ui, P2_points_ui;
    public bool Just_Got_point, short_ponts_delay;
    //pn indic===========
    public GameObject player_indicator1, player_indicator2;
    //===================
    public string _name = "";

    //anims
    public Animator animator;

    public Rigidbody2D rb;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        scrip = GetComponent<attacking>();
        movement = GetComponent<player_moving>();
        // The point is copied once here, so SubVisual keeps using this transform even if
        // Sub_point1 is reassigned later.
        sub_point = Sub_point1;


    }

    void FixedUpdate()
    {
        Special_Points_Logic();
    }
    // Update is called once per frame
    void Update()
    {
        hit_Logic();
        Death_Logic();
        Ui_bars();
        Character_logic();

    }

    void Character_logic()
    {
        // Instantiated copies get the "(Clone)" suffix, so only spawned prefabs match. The flags
        // are set but never cleared, so rerunning this every frame is harmless.
        if (gameObject.name == "sasuke1(Clone)")
        {
            is_Sasuke = true;
            _name = "sasuke";
        }
        else if (gameObject.name == "naruto1(Clone)")
        {
            Is_Naruto = true;
            _name = "naruto";
        }

        // If player_num is neither 1 nor 2, no indicator is shown.
        if (scrip.player_num == 1)
        {
            player_indicator1.SetActive(true);
        }
        if (scrip.player_num == 2)
        {
            player_indicator2.SetActive(true);
        }
    }
    void Special_Points_Logic()
    {
        // With max_sp at 1, the first point drops 3 seconds after Just_Got_point resets the delay.
        // Each later point drops 2 seconds after the one before, because short_ponts_delay resets
        // the delay to 2.
        if (point_decrease_delay <= 0)
        {
            Special_count--;
            short_ponts_delay = true;
        }
        // Dividing by max_sp slows the decay. At 9 points, max_sp is 4, so the 2 second delay
        // takes 8 seconds to run out.
        point_decrease_delay -= Time.deltaTime / max_sp;
        if (Just_Got_point)
        {

            point_decrease_delay = 3;
            Just_Got_point = false;
        }
        // If both flags are set in the same step, this reset runs last, so the delay becomes 2,
        // not 3.
        if (short_ponts_delay)
        {
            point_decrease_delay = 2;
            short_ponts_delay = false;
        }
        if (Special_count < 9)
        {
            max_sp = 1;
        }
        // Counts above 9 are clamped to 9. CanUseSpecial_Ult is only ever set to true here and
        // never cleared.
        if (Special_count >= 9)
        {
            Special_count = 9;
            max_sp = 4;
        }
        if (Special_count == 9)
        {
            CanUseSpecial_Ult = true;
        }
        // Clamping after the decrement keeps a decay at zero from leaving the count negative.
        if (Special_count <= 0)
        {
            Special_count = 0;
        }
    }

    void Ui_bars()
    {
        //ui==============
        if (scrip.player_num == 1)
        {
            p_E = p1_E;
            p_H = p1_H;
            // The sprite is copied from the slot whose index equals Special_count. If the count is
            // past the end of the array, the image keeps its old sprite.
            for (int i = 0; i < P1_points_ui.Length; i++)
            {
                if (i == Special_count)
                {
                    P1_points.sprite = P1_points_ui[i].sprite;
                }
            }

        }
        if (scrip.player_num == 2)
        {
            p_E = p2_E;
            p_H = p2_H;
            for (int i = 0; i < P2_points_ui.Length; i++)
            {
                if (i == Special_count)
                {
                    P2_points.sprite = P2_points_ui[i].sprite;
                }
            }

        }
        // p_E and p_H keep their last assignment, so a player_num outside 1 and 2 writes to
        // whichever sliders were set before, or to null sliders before any were set.
        p_E.value = Energy;
        p_H.value = health;
        p_E.maxValue = maxEnergy;
        p_E.minValue = 0;
        p_H.maxValue = maxHealth;
        p_H.minValue = 0;
        //ui==============
    }


    void Death_Logic()
    {

        // Die only runs while alive, so the death sound and the "Dead" trigger fire once.
        if (!is_Dead)
        {
            Die();
        }
        if (is_Dead)
        {
            Energy = 0;
            health = 0;
            Can_Be_damaged = false;
        }
        // This is recomputed every frame, so any value set from outside is overwritten.
        if (!is_Dead && !In_CutScene)
        {
            can_use_subctitution = true;
        }
        else
        {
            can_use_subctitution = false;
        }
    }

    void Die()
    {
        if (health <= 0)
        {
            FindObjectOfType<Audiomanager>().Play(_name + "veryhurt");
            animator.SetTrigger("Dead");
            is_Dead = true;
        }
    }

    //sub method================
    public void Substitute()
    {
        animator.SetTrigger("Sub");
        // The fighter cannot be damaged for the 0.5 seconds until SubVisual runs. Energy is
        // reduced without any floor.
        Can_Be_damaged = false;
        Energy -= Sub_energy;
        // Invoke finds the method by its name string, so renaming SubVisual stops the teleport
        // without a compile error.
        Invoke("SubVisual", 0.5f);
    }
    void SubVisual()
    {
        transform.position = sub_point.position;
        Can_Be_damaged = true;
    }
    //sub method================

    //hit logic===============
    public void TakeHits(float damage) //if hit
    {
        hit_stage = 1; //reusable int to tell what value to change the animator integers parameter 
        hit_interval = base_hit_interval; // timer varible only set to 1.5f : only for attacking animation size
        TakeDamage(damage); //method to take damage
        canmove = false; // bool to prevent any movement when getting hit

    }
    void hit_Logic()
    {
        animator.SetInteger("Hit_stage", hit_stage); //hit stage makes it so that the animation doesnt play until getting hit
        if (hit_stage == 1) // if getting hit transition into the animation and start onwards
        {
            hit_interval -= Time.deltaTime; //counter for when animation comes to end
            if (hit_interval <= 0) // animation has finished
            {
                hit_interval = base_hit_interval; //preserves this var
                canmove = true; // character can move again

                hit_stage = 0; //no animation again
                // Resetting the check lets the next TakeDamage play "Damaged" again. It starts at
                // 1, so a fighter's first plain hit only lowers health.
                hit_anim_check = 0; //hit check again
            }
        }

    }
    //hit logic===============

    //player move during hit prevention==========
    public void Can_move_On()
    {
        canmove = true;
    }
    public void Can_move_Off()
    {
        canmove = false;
    }
    //player move during hit prevention==========

    public void TakeDamage(float damage)
    {
        //play hurt animation

        if (hit_anim_check == 0 || special_Hit)
        {
            animator.SetTrigger("Damaged");
            hit_anim_check = 1;
            play_hurt_sound();
            special_Hit = false;
        }


        // Health is reduced whatever the value of Can_Be_damaged. The death check in Update
        // catches values of zero or below.
        health -= damage;

    }

    public void play_hurt_sound()
    {
        // The int overload excludes the upper bound, so rand is 1 or 2.
        int rand = UnityEngine.Random.Range(1, 3);

        FindObjectOfType<Audiomanager>().Play(_name + "hurt" + rand);

    }
}
