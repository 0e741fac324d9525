/*
 * Drives one fighter's attacks and special moves for a character flagged as Naruto or Sasuke in
 * stats1. p1_controls or p2_controls read one player's keys and call combo, charge, block, ult,
 * secondary or Special_Ult, which spend Energy, fire animator triggers and set state flags. Update
 * then counts the timers down with Time.deltaTime in a fixed order: the character's cooldowns, the
 * shield, energy, and last the combo reset. The cutscene methods share the enemy field:
 * clones_cutscene and Chidori_AOE assign it, Start_R reads it without assigning it, and Rasengan,
 * ChidoriHit and removeClones set it back to null.
 */
using UnityEngine;


public class Movesets : MonoBehaviour
{
    public stats1 stats;
    public Game_manager manager;

    [SerializeField] private ParticleSystem ChargeEffect;
    public GameObject ChargeE;
    /// <summary>
    /// Takes 0 or 1. Start_R needs 0 and sets 1, and Rasengan returns it to 0. chidori_fail and
    /// ChidoriHit set 1, and Sas then waits endult seconds before restoring canUlt and setting it
    /// back to 0.
    /// </summary>
    public int enemyDetect;
    public Animator animator;

    public stats1 enemy;

    private Rigidbody2D rb;

    public player_moving move;

    public bool usingUlt;

    public bool blocking;

    public bool charging;

    public attacking scrip;

    public bool attacking;

    public bool c1;

    /// <summary>
    /// Seconds left to press the next combo hit; combo counts it down from the first press and
    /// resets it to baseInt when it runs out.
    /// </summary>
    private float interval = 0.5f;

    public bool canAttack = true;

    public bool hasAttacked;

    public bool c0 = true;

    public float baseInt = 0.5f;

    public bool c2;

    public float reset_combo = 1f;

    public bool finishedCombo;

    public int combo_count;

    public bool reseting_combo;

    public bool using_combo;

    public bool canUlt = true;

    public GameObject clone;

    public float rasenganCD = 3f;

    private float clone_use_reset = 4f;

    public bool rasenganDetect;

    public GameObject kunai;

    public Transform kunai_pos;
    private GameObject kun;

    private float SK_Delay = 2f;

    public float endult = 2f;

    public bool usingClones;

    public GameObject[] clones;

    public bool clone_rasengan_check;

    private bool clone_end;

    public GameObject shuriken;

    public float Fb_speedCheck = 1.5f;

    private float Fb_Delay = 1.5f;

    public bool usingSK;

    [SerializeField] private Vector2 tC;
    [SerializeField] private Vector2 bC;

    private bool chidori_detect;

    /// <summary>
    /// Energy cost of Sasuke's ult. ult and secondary test Energy against a cost before subtracting
    /// it, so these spends leave Energy at zero or above.
    /// </summary>
    public float chidoriE = 70;

    public float shuriken_E = 15;

    public GameObject fireball;

    public float rasenganE = 70f;

    public float Fbspeed_Multiplier;

    public bool usingFB;

    public Transform FbPoint;


    private int fb_index;

    public bool usingFB_special;


    public float flameJ_E;

    public Transform Chidori_Pos;

    public Transform Chi_Enemy_Pos;

    public Transform player_cutscene_Pos;

    public Transform naruto_RasenganPos;

    public Transform naruto_RasenganPos2;




    public Transform Nar_Enemy_Ras;

    public Transform enemy_Clone_Ras;

    



    /// <summary>
    /// Longest block in seconds: block counts it down while canblock is false and drops the shield
    /// at 0, then shieldcooldown must also run out before canblock returns.
    /// </summary>
    public float shieldDuration = 4f;
    public float shieldcooldown = 3f;
    private bool canblock = true;
    private bool shieldCool;


    public GameObject Shield;

    // Update is called once per frame
    void Update()
    {
        if (stats.Is_Naruto)
        {
            Nar();
        }
        if (stats.is_Sasuke)
        {
            Sas();
        }

        block();
        


        Energy_Logic();

        // Runs last, so its per-frame Can_move_On or Can_move_Off call, chosen from combo_count,
        // comes after every other step of this frame.
        Attacking_Logic();
        
    }

    /// <summary>
    /// Advances three independent timers, each only while its flag is set and each resetting to its
    /// start value on expiry. Example: at 60 frames per second rasenganCD loses about 0.0167 per
    /// frame, so canUlt returns after roughly 180 frames.
    /// </summary>
    public void Nar()
    {      
        if(clone_end)
        {
            clone_use_reset -= Time.deltaTime;
            if(clone_use_reset <= 0)
            {
                clone_end = false;
                clone_use_reset = 4f;
            }
        }
        if(!canUlt)
        {
            rasenganCD -= Time.deltaTime;
            if(rasenganCD <= 0)
            {
                rasenganCD = 3f;
                canUlt = true;
            }
        }
        if(usingSK)
        {
            SK_Delay -= Time.deltaTime;
            if(SK_Delay <= 0)
            {
                usingSK = false;
                SK_Delay = 2f;
            }
        }
    }
    /// <summary>
    /// Advances Sasuke's timers the same way: the secondary lockout, the Special_Ult fireball bonus
    /// and the ult cooldown that waits for enemyDetect.
    /// </summary>
    public void Sas()
    {
        if(usingFB)
        {
            Fb_Delay -= Time.deltaTime;
            if(Fb_Delay <= 0)
            {
                usingFB = false;
                Fb_Delay = 1.5f;
            }
        }
        if(fb_index == 3)
        {
            stats.Can_move_On();
            Fb_speedCheck -= Time.deltaTime;
            if (Fb_speedCheck <= 0)
            {
                usingFB_special = false;
                Fbspeed_Multiplier = 0;
                Fb_speedCheck = 1.5f;
                fb_index = 0;
            }
        }
        
        // Sasuke's canUlt only comes back through this branch, so enemyDetect must reach 1 after
        // every chidori, hit or miss.
        if(enemyDetect == 1)
        {
            endult -= Time.deltaTime;
            if(endult <= 0f)
            {
                endult = 2f;
                canUlt = true;
                enemyDetect = 0;
            }
        }
    }

    /// <summary>
    /// Ends a finished combo and ties movement to combo_count.
    /// </summary>
    private void Attacking_Logic()
    {
        if(reseting_combo)
        {
            // Set on every frame of the 1 second wait, not just once.
            animator.SetTrigger("int");
            reset_combo -= Time.deltaTime;
            if(reset_combo <= 0)
            {
                reset_combo = 1f;
                combo_count = 0;
                reseting_combo = false;
            }
        }
       
        // Can_move_On is called every frame while combo_count is 0, and Can_move_Off every frame
        // while it is above 0.
        if(combo_count == 0)
        {
            using_combo = false;
            stats.Can_move_On();
        }
        if(combo_count > 0)
        {
            using_combo = true;
            stats.Can_move_Off();
        }
    }
    private void Energy_Logic()
    {
        if(stats.Energy >= stats.maxEnergy)
        {
            stats.Energy = stats.maxEnergy;
        }
        if(stats.Energy <= 0)
        {
            stats.Energy = 0;
        }

        // The gain comes after the clamp, so Energy can pass maxEnergy by one frame's gain until
        // the next frame clamps it. At 10 per second, charging from 0 to a 70 cost takes 7
        // seconds.
        if(charging && stats.Energy < stats.maxEnergy)
        {
            stats.Energy += 10f * Time.deltaTime;
        }
    }


    /// <summary>
    /// Starts the character's ult if canUlt is true and Energy covers its cost, then locks movement
    /// and fires the opening animation.
    /// </summary>
    public void ult()
    {
        if (stats.Is_Naruto && canUlt && stats.Energy >= rasenganE)
        {
            usingUlt = true;
            stats.Can_move_Off();
            stats.Energy -= rasenganE;
            move.cutscene_movement_check = true;
            canUlt = false;
            
            animator.SetTrigger("Start_R");
                
            // Hidden again by Start_R on a hit or by Fail_R on a miss.
            clone.SetActive(true);


            
        }

        if(stats.is_Sasuke && canUlt && stats.Energy >= chidoriE)
        {
            usingUlt = true;
            stats.Can_move_Off();
            move.move =Vector2.zero;

            stats.Energy -= chidoriE;
            canUlt = false;
            move.cutscene_movement_check = true;
            
            animator.SetTrigger("chidori");

        }
    }
    /// <summary>
    /// Starts the character's secondary; usingSK or usingFB blocks a repeat until Nar or Sas clears
    /// it, 2 or 1.5 seconds later.
    /// </summary>
    public void secondary()
    {
        if(stats.Is_Naruto && stats.Energy >= shuriken_E && !usingSK )
        {
            stats.Can_move_Off();
            stats.Energy -= shuriken_E;
            animator.SetTrigger("shuriken");
            FindObjectOfType<Audiomanager>().Play("narutoSK");
            usingSK = true;
        }

        if(stats.is_Sasuke && stats.Energy >= flameJ_E && !usingFB)
        {
            stats.Can_move_Off();
            animator.SetTrigger("fireballJutsu");
            FindObjectOfType<Audiomanager>().Play("firestyle");
            stats.Energy -= flameJ_E;
            usingFB = true;
        }
    }

    /// <summary>
    /// Runs every frame. While blocking, damage is switched off again each frame. Once a block
    /// starts, the duration timer runs; at 0 the shield drops and the cooldown starts. Example:
    /// holding the key throughout gives 4 seconds of shield and 7 seconds before the next block.
    /// </summary>
    public void block()
    {
        if(blocking)
        {
            stats.Can_Be_damaged = false;
        }
        if(!canblock)
        {
            shieldDuration -= Time.deltaTime;
            if(shieldDuration <= 0)
            {
                animator.SetBool("blocking", false);
                blocking = false;
                stats.canmove = true;
                shieldCool = true;
                Shield.SetActive(false);
                stats.Can_Be_damaged = true;
            }
        }
        if(shieldCool)
        {
            // Attacks are allowed during the cooldown even though starting the block set canAttack
            // false.
            canAttack = true;
            shieldcooldown -= Time.deltaTime;
            if(shieldcooldown <= 0)
            {
                canblock = true;
                shieldCool = false;
                shieldcooldown = 3f;
                shieldDuration = 4f;    
            }
        }
     
    }

    /// <summary>
    /// Advances a three-hit combo on the player's key, only while hit_stage is 0. The three ifs run
    /// in order in one frame, but each sets canAttack false, so one press moves one stage;
    /// canAttack returns only on key release. Example: a second press 0.3 s after the first leaves
    /// 0.2 s for the third, because interval is not reset between hits. If it runs out at stage 1
    /// or 2, the combo returns to 0.
    /// </summary>
    public void combo()
    {
        if (scrip.player_num == 1 && stats.hit_stage == 0)
        {
            if (combo_count == 0 && Input.GetKeyDown(KeyCode.J) && canAttack)
            {
                combo_count = 1;
                canAttack = false;
                animator.SetTrigger("atk1");
                attacking = true;
                hasAttacked = true;
            }
            if (combo_count == 1 && Input.GetKeyDown(KeyCode.J) && canAttack)
            {
                combo_count = 2;
                canAttack = false;
                animator.SetTrigger("atk2");
                attacking = true;
                hasAttacked = true;
            }
            if (combo_count == 2 && Input.GetKeyDown(KeyCode.J) && canAttack)
            {
                combo_count = 3;
                canAttack = false;
                animator.SetTrigger("atk3");
                attacking = true;
                reseting_combo = true;
            }

            if (Input.GetKeyUp(KeyCode.J))
            {
                attacking = false;
                canAttack = true;
            }

            if (hasAttacked)
            {
                interval -= Time.deltaTime;

                if (interval <= 0)
                {
                    hasAttacked = false;
                    interval = baseInt;

                    if (combo_count == 1 || combo_count == 2)
                    {
                        animator.SetTrigger("int");
                        combo_count = 0;
                    }

                }

            }
        }
        // Same logic for player 2 on keypad 4.
        if (scrip.player_num == 2 && stats.hit_stage == 0)
        {
            if (combo_count == 0 && Input.GetKeyDown("[4]") && canAttack)
            {
                combo_count = 1;
                canAttack = false;
                animator.SetTrigger("atk1");
                attacking = true;
                hasAttacked = true;
            }
            if (combo_count == 1 && Input.GetKeyDown("[4]") && canAttack)
            {
                combo_count = 2;
                canAttack = false;
                animator.SetTrigger("atk2");
                attacking = true;
                hasAttacked = true;
            }
            if (combo_count == 2 && Input.GetKeyDown("[4]") && canAttack)
            {
                combo_count = 3;
                canAttack = false;
                animator.SetTrigger("atk3");
                attacking = true;
                reseting_combo = true;
            }

            if (Input.GetKeyUp("[4]"))
            {
                attacking = false;
                canAttack = true;
            }

            if (hasAttacked)
            {
                interval -= Time.deltaTime;

                if (interval <= 0)
                {
                    hasAttacked = false;
                    interval = baseInt;

                    if (combo_count == 1 || combo_count == 2)
                    {
                        animator.SetTrigger("int");
                        combo_count = 0;
                    }

                }

            }
        }
    }


    /// <summary>
    /// Starts charging; the sound name is the character's _name followed by "charge", and
    /// Energy_Logic adds energy while charging is true.
    /// </summary>
    public void charge()
    {


        FindObjectOfType<Audiomanager>().Play(stats._name+ "charge");
        
        charging = true;
        animator.SetBool("charging", true);
        ChargeE.SetActive(true);
        ChargeEffect.Play();

    }
    public void Stop_Charge()
    {
        charging = false;
        stats.canmove = true;
        animator.SetBool("charging", false);
        ChargeE.SetActive(false);
        ChargeEffect.Stop();
    }
    /// <summary>
    /// Reads player 1's keys. Nothing is read while hit, in a cutscene, mid-jump, during an ult or
    /// while prevent_spam is set. Each action also rejects conflicting states such as attacking,
    /// blocking or charging.
    /// </summary>
    public void p1_controls()
    {
        if (stats.hit_stage == 0)
        {
            if (!stats.In_CutScene)
            {
            if (move.jumpstate == 0 &&!usingUlt && !move.prevent_spam )
                {
                    // GetKey, so holding E fires Special_Ult on the first frame the other tests
                    // pass; it then clears CanUseSpecial_Ult, which stops repeats until that is
                    // set again.
                    if (stats.CanUseSpecial_Ult && Input.GetKey(KeyCode.E) && !attacking && !blocking && !charging)
                    {
                    Special_Ult();
                    }

                    if (Input.GetKeyUp(KeyCode.S))
                    {
                        if (charging)
                        {
                            Stop_Charge();
                        }
                    }

                   


                    if (Input.GetKeyDown(KeyCode.S) && !using_combo && !attacking && !blocking && move.grounded)
                    {
                        charge();

                    

                    }
                    if(Input.GetKeyDown(KeyCode.I) && !attacking && !blocking && !charging)
                    {
                    ult();
                        
                    }
                    if(Input.GetKeyDown(KeyCode.L) && !attacking && !charging && !blocking && move.grounded)
                    {
                    secondary();
                    }
                    if(Input.GetKeyDown(KeyCode.K) && !using_combo && canblock && !attacking && !charging && !blocking && move.grounded)
                    {
                        animator.SetBool("blocking", true);
                    
                        blocking = true;
                        canAttack = false;
                        canblock = false;
                        Shield.SetActive(true);
                        stats.Can_move_Off();
                    }
                    // Releasing the key restores full duration and cooldown at once, so a manual
                    // release skips the cooldown path in block.
                    if (Input.GetKeyUp(KeyCode.K))
                    {
                        if (blocking)
                        {

                            animator.SetBool("blocking", false);

                            stats.Can_move_On();
                            blocking = false;
                            canblock = true;
                            canAttack = true;
                            shieldcooldown = 3f;
                            shieldDuration = 4f;
                            Shield.SetActive(false);
                        stats.Can_Be_damaged = true;
                    }
                    }
                    if(Input.GetKeyDown(KeyCode.Q) && stats.can_use_subctitution && stats.Energy >= stats.Sub_energy)
                    {
                    stats.Substitute();
                    }

                    if(!blocking && !charging)
                    {
                    combo();
                    }
                } 

                
            }
        }
       
        
    }

    /// <summary>
    /// Player 2 version of p1_controls on keypad keys and the down arrow, with the same gates;
    /// Special_Ult here uses GetKeyDown.
    /// </summary>
    public void p2_controls()
    {
        if(stats.hit_stage == 0)
        {
            if (!stats.In_CutScene)
            {
            if (move.jumpstate == 0 && !usingUlt && !move.prevent_spam )
                {

                    if (stats.CanUseSpecial_Ult && Input.GetKeyDown("[9]") && !attacking && !blocking && !charging)
                    {
                    Special_Ult();
                    }

                    if (Input.GetKeyDown("[6]") && !attacking && !blocking && !charging && move.grounded)
                    {
                    secondary();
                    }

                    if (Input.GetKeyDown("[5]") && !using_combo && canblock && !attacking && !charging && !blocking && move.grounded)
                    {
                        animator.SetBool("blocking", true);

                        stats.Can_move_Off();
                        blocking = true;
                        canAttack = false;
                        canblock = false;
                        Shield.SetActive(true);
                    }
                    if (Input.GetKeyUp("[5]") && blocking)
                    {
                        animator.SetBool("blocking", false);

                        stats.Can_move_On();
                        blocking = false;
                        canblock = true;
                        canAttack = true;
                        shieldcooldown = 3f;
                        stats.Can_Be_damaged = true;
                        shieldDuration = 4f;
                        Shield.SetActive(false);
                    }
                    if (Input.GetKeyDown("[8]") && !attacking && !blocking && !charging)
                    {
                    ult();
                    }
                    if (Input.GetKeyDown(KeyCode.DownArrow) && !using_combo && move.grounded && !attacking && !blocking)
                    {
                        charge();

                        
                    }
                    if (Input.GetKeyUp(KeyCode.DownArrow))
                    {
                        if (charging)
                        {
                            Stop_Charge();
                        }
                    }

                    if (Input.GetKeyDown("[7]") && stats.can_use_subctitution && !stats.In_CutScene && stats.Energy >= stats.Sub_energy)
                    {
                    stats.Substitute();
                    }
                    if(!blocking && !charging)
                    {
                    combo();
                    }
                } 

                

            }
        }
       
    }

    /// <summary>
    /// Resets Special_Count and CanUseSpecial_Ult before starting the character's special.
    /// </summary>
    public void Special_Ult()
    {
        stats.Can_move_Off();
        stats.Special_count = 0;
        stats.CanUseSpecial_Ult = false;
        if(stats.Is_Naruto)
        {
            transform.position = player_cutscene_Pos.position;
            transform.rotation = Quaternion.Euler(0, 0, 0);
            animator.SetTrigger("clones");
            clone_end = true;
        }
        if(stats.is_Sasuke)
        {
            for(int i = 0; i < 3; i++)
            {
                // Delays are i - 0.5: -0.5, 0.5 and 1.5 seconds, giving three SpamFire calls that
                // bring fb_index to 3.
                Invoke("SpamFire", i - 0.5f);
            }
        }
    }

    /// <summary>
    /// Pulls target into the clone cutscene: the enemy goes to enemy_Clone_Ras, and each clone is
    /// shown facing 180 degrees, the first at naruto_RasenganPos and every later one at
    /// naruto_RasenganPos2.
    /// </summary>
    public void clones_cutscene(stats1 target)
    {
        int i = 0;
        enemy = target;
        enemy.transform.position = enemy_Clone_Ras.position;
        enemy.transform.rotation = Quaternion.Euler(0, 0, 0);
        usingClones = true;
        foreach(GameObject c in clones)
        {
            c.SetActive(true);
            if(i > 0)
            {
                c.transform.position = naruto_RasenganPos2.position;
            }
            else
            {
                c.transform.position = naruto_RasenganPos.position;
                
            }
            c.transform.rotation = Quaternion.Euler(0, 180, 0);

            i++;
        }
        animator.SetTrigger("clone_R");
    }

    /// <summary>
    /// Uses the enemy set by clones_cutscene, so it must run before removeClones nulls it. Damage
    /// is 7.5 times stats.damage, so 10 gives 75.
    /// </summary>
    public void cloneDamage()
    {
        enemy.TakeDamage(stats.damage * 7.5f);
        enemy.animator.SetTrigger("Very_hurt");
        FindObjectOfType<Audiomanager>().Play(enemy._name + "veryhurt");
        FindObjectOfType<Audiomanager>().Play("rasengan");
    }

    /// <summary>
    /// Hides the clones and restores the enemy's cutscene flag, jump and speed from its base
    /// values, but only if usingClones is set; enemy is cleared either way.
    /// </summary>
    public void removeClones()
    {
        if (usingClones)
        {
            foreach (GameObject c in clones)
            {
                c.SetActive(false);

            }
            enemy.In_CutScene = false;

            enemy.jumpConst = enemy.baseJump;
            enemy.speed = enemy.baseSpeed;

            usingClones = false;
            stats.Can_move_On();
        }
        enemy = null;
    }

    /// <summary>
    /// One fireball of the Sasuke special: adds 50 force for later fireballs and counts toward the
    /// fb_index of 3 that Sas waits for.
    /// </summary>
    public void SpamFire()
    {
        Fbspeed_Multiplier += 50f;
        fb_index += 1;
        usingFB_special = true;
        FindObjectOfType<Audiomanager>().Play("firestyle");
        animator.SetTrigger("fireballJutsu");
    }

    public void Shuriken()
    {
        float shootForce = 350;

        GameObject loadedShuriken = Instantiate(shuriken, this.shuriken.transform.position, transform.rotation);
        loadedShuriken.SetActive(true);
        rb = loadedShuriken.GetComponent<Rigidbody2D>();

        // The y component of the rotation quaternion: Euler(0, 0, 0) gives 0 and fires right, and
        // Euler(0, 180, 0) gives 1 and fires left.
        if (transform.rotation.y == 0)
        {
            rb.AddForce(Vector2.right * shootForce);
        }
        else
        {
            rb.AddForce(Vector2.left * shootForce);
        }
        Destroy(loadedShuriken, 2f);
        stats.Can_move_On();
        stats.canmove = true;
    }


    /// <summary>
    /// Fires from FbPoint with force 1000 plus Fbspeed_Multiplier, so 1150 after three SpamFire
    /// calls. It uses the same facing test as Shuriken and is destroyed after 3 seconds.
    /// </summary>
    public void FlameJutsu()
    {
        FindObjectOfType<Audiomanager>().Play("fbjutsu");
        float shootForce = 1000f + Fbspeed_Multiplier;

        GameObject fb = Instantiate(fireball, FbPoint.position, transform.rotation);
        fb.SetActive(true);
        rb = fb.GetComponent<Rigidbody2D>();

        if (transform.rotation.y == 0)
        {
            rb.AddForce(Vector2.right * shootForce);
        }
        else
        {
            rb.AddForce(Vector2.left * shootForce);
        }
        Destroy(fb, 3f);
        stats.Can_move_On();
        stats.canmove = true;
    }

    /// <summary>
    /// Checks objects tagged "character", other than this one, in a 4 by 1 box around this fighter.
    /// On a damageable enemy, with enemyDetect at 0 and no cutscene running, it marks the hit for
    /// chidori_fail, freezes the enemy, places both fighters at their cutscene points and starts
    /// the chidori camera.
    /// </summary>
    public void Chidori_AOE()
    {
        tC = new Vector2(transform.position.x, transform.position.y);
        bC = new Vector2(4, 1);

        Collider2D[] colliders = Physics2D.OverlapBoxAll(tC, bC, 0f);

        if (colliders != null)
        {
            foreach (Collider2D collider in colliders)
            {
                if (collider.tag == "character" && collider.gameObject != this.gameObject)
                {
                    // Assigned for every other character found, even when the test below rejects
                    // it.
                    enemy = collider.GetComponent<stats1>();
                    if (enemy != null && enemyDetect == 0  && enemy.Can_Be_damaged && !stats.In_CutScene)
                     
                    {
                        chidori_detect = true;
                        enemy.In_CutScene = true;
                        enemy.canmove = false;


                        transform.position = Chidori_Pos.position;
                        enemy.transform.rotation = Quaternion.Euler(0, 180, 0);

                        transform.rotation = Quaternion.Euler(0, 0, 0);
                        enemy.transform.position = Chi_Enemy_Pos.position;
                        animator.SetTrigger("ChidoriHit");



                        manager.Cutscene_Cam("chidori");

                    }

                }

            }
        }
    }
    /// <summary>
    /// Ends a missed chidori: with no hit recorded, it releases movement and sets enemyDetect to 1
    /// so Sas restores canUlt after endult.
    /// </summary>
    void chidori_fail()
    {
        if(!chidori_detect)
        {
            
            animator.SetTrigger("chidoriFail");
            enemyDetect = 1;
            usingUlt = false;
            move.usingchidori = false;
            stats.Can_move_On();
            move.allow_moves();
        }
       
    }
    /// <summary>
    /// Starts the dash; while usingchidori is set, player_moving sets move to 5.1 on x every frame.
    /// </summary>
    public void chidoriRun()
    {
        stats.Can_move_Off();
        move.usingchidori = true;
        FindObjectOfType<Audiomanager>().Play("chidori");
        
    }
    /// <summary>
    /// Needs the enemy still set by Chidori_AOE, so it must run before ChidoriHit nulls it. Damage
    /// is 15 times stats.damage.
    /// </summary>
    public void chidoriDamage()
    {
        FindObjectOfType<Audiomanager>().Play(enemy._name + "veryhurt");
        enemy.animator.SetTrigger("Very_hurt");
        enemy.TakeDamage(stats.damage * 15f);
    }
    /// <summary>
    /// Ends a landed chidori: releases the enemy, sets enemyDetect to 1 to start the ult cooldown
    /// in Sas, and clears chidori_detect for the next attempt.
    /// </summary>
    public void ChidoriHit()
    {
        move.usingchidori = false;
        
        enemy.canmove = true;
        
        enemyDetect = 1;
        enemy.In_CutScene = false;

        enemy = null;
        usingUlt = false;
        stats.Can_move_On();
        chidori_detect = false;


        

    }
    /// <summary>
    /// Runs only if rasenganDetect is set, enemyDetect is 0 and the enemy can be damaged.
    /// &amp;&amp; skips reading enemy when an earlier test fails, but enemy must be set whenever
    /// rasenganDetect is true.
    /// </summary>
    public void Start_R()
    {
        if (rasenganDetect && enemyDetect == 0 && enemy.Can_Be_damaged && !stats.In_CutScene)
        {
           
            enemy.Can_move_Off();
            transform.position = naruto_RasenganPos.position;
            enemy.transform.rotation = Quaternion.Euler(0, 0, 0);
            transform.rotation = Quaternion.Euler(0, 180, 0);
            enemy.transform.position = Nar_Enemy_Ras.position;
            clone.SetActive(false);
            manager.Cutscene_Cam("rasengan");
            animator.SetTrigger("rasengan");
            
            enemyDetect = 1;
            FindObjectOfType<Audiomanager>().Play("massiverasengan");
        }
        
    }

    /// <summary>
    /// Ends a missed rasengan: hides the clone, plays the fail animation and hands movement back.
    /// </summary>
    public void Fail_R()
    {
        if(!rasenganDetect)
        {
            clone.SetActive(false);
            animator.SetTrigger("Fail_R");
            
            rasenganDetect = false;
            usingUlt = false;
            stats.Can_move_On();
            move.allow_moves();
        }
       
    }



    /// <summary>
    /// Deals 15 times stats.damage, so 10 gives 150, then releases the enemy and clears the
    /// detection flags so the next rasengan starts fresh.
    /// </summary>
    public void Rasengan()
    {
        FindObjectOfType<Audiomanager>().Play(enemy._name + "veryhurt");
        enemy.animator.SetTrigger("Very_hurt");
        enemy.TakeDamage(stats.damage * 15f);
        usingUlt = false;
        enemy.canmove = true;
        enemy.speed = enemy.baseSpeed;
        rasenganDetect = false;
        enemyDetect = 0;
        enemy.In_CutScene = false;
        
            enemy = null;
        
        
    }

    /// <summary>
    /// Spawns a kunai from the template's own position and rotation and pushes it to the right
    /// only.
    /// </summary>
    public void KunaiThrow()
    {
        float kunShootForce = 600f;

        kun = Instantiate(kunai, kunai.transform.position, kunai.transform.rotation);
        kun.SetActive(true);
        rb = kun.GetComponent<Rigidbody2D>();
        // The force is scaled by Time.deltaTime: at 60 frames per second, about 600 × 0.0167 ≈ 10.
        rb.AddForce(Vector2.right * kunShootForce * Time.deltaTime);
        Destroy(kun, 2.2f);
    }
}
