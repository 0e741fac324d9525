/*
 * Drives the game flow from the main menu through character select to a match and back.
 * PlayerSelect shows the select screen, and Char_Select and the two Done methods move the turn
 * from player 1 (player_num_check 1) to player 2 (2) and then to none (0). P2_Done_selecting calls
 * Swap_Ui(true), which spawns both fighters and sets player_selection_done so Update starts
 * watching health. When either fighter dies, Exit_Game runs four seconds later, returns to the
 * menu UI, destroys the fighters and resets the selection fields for another round.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Menu_Manager : MonoBehaviour
{
    [SerializeField] private Button start_Btn;
    [SerializeField] private Button controls;
    [SerializeField] private Button settings;


    [SerializeField] private GameObject[] Ingame_characters;
    [SerializeField] private GameObject[] CharacterSelect_UI;
    [SerializeField] private GameObject[] Menu_Ui;
    [SerializeField] private GameObject[] Game_Ui;
    [SerializeField] private GameObject[] Settings_Ui;
    [SerializeField] private GameObject[] player2_select;
    [SerializeField] private GameObject[] player1_select;
    [SerializeField] private GameObject PauseMSg;
    [SerializeField] private GameObject menu_bg;


    /// <summary>
    /// Starts false unless set in the Inspector, so player 1 can only pick once it is true;
    /// reset_player_states sets it true after a match.
    /// </summary>
    public bool P1_canSelect;
    public bool P1_selecting = false;
    public bool P2_selecting = false;
    public Transform player1_Pos;
    public Transform player2_Pos;
    private GameObject P1_Prefab;
    private GameObject P2_Prefab;
    public Transform p1_parent;
    public Transform p2_parent;
    public string P1_choice = "";
    public string P2_choice = "";
    public bool P2_canSelect = true;
    public int player_num_check = 1;
    public bool paused;
    private int player_num_is_winner;
    private bool player_selection_done;
    private bool selected_i;
    public GameObject indicator;


    private void Update()
    {
        if (player_selection_done)
        {
            check_player_Dead();
        }
    }

    void check_player_Dead()
    {
        // Fighters are found as children of the parents they were spawned under in
        // Arrange_players.
        var p1 = p1_parent.GetComponentInChildren<stats1>();
        var p2 = p2_parent.GetComponentInChildren<stats1>();

        // The IsInvoking check schedules Exit_Game only once per death. If both die in the same
        // frame, the player 1 branch runs first and records player 2 as winner, and the second
        // branch is skipped.
        if (p1.health <= 0 && !IsInvoking("Exit_Game"))
        {
            player_num_is_winner = 2;
            Invoke("Exit_Game",4f);
        }

        if (p2.health <= 0 && !IsInvoking("Exit_Game"))
        {
            player_num_is_winner = 1;
            Invoke("Exit_Game", 4f);
        }
    }
    /*
 UI MANSGAGMENT
 
 */

    public void Settings()
    {

    }
    public void Controls()
    {
        foreach (var gm in Settings_Ui)
        {
            start_Btn.gameObject.SetActive(false);
            controls.gameObject.SetActive(false);
            settings.gameObject.SetActive(false);
            gm.SetActive(true);
        }
    }
    public void back_From_controls_Btn()
    {
        foreach (var gm in Settings_Ui)
        {
            gm.SetActive(false);
            start_Btn.gameObject.SetActive(true);
            settings.gameObject.SetActive(true);
            controls.gameObject.SetActive(true);
        }
    }
    public void Pause_Game()
    {
        if (!paused)
        {
            PauseMSg.SetActive(true);
            paused = true;
            // Invoke counts scaled time, so the message shows for one second before time freezes.
            Invoke("timeChange", 1f);
        }
    }

    void timeChange()
    {
        // If Resume_Game ran during that second, paused is false and time is left running.
        if (paused)
        {
            Time.timeScale = 0f;
        }
    }
    public void Resume_Game()
    {
        if (paused)
        {
            Time.timeScale = 1f;//RESUME TIME
            PauseMSg.SetActive(false);
            paused = false;
        }

    }
    /// <summary>
    /// Swap_Ui(false) destroys the fighters and clears player_selection_done before the selection
    /// fields are reset.
    /// </summary>
    public void Exit_Game()
    {
        Swap_Ui(false);
        reset_player_states();
    }

    public void PlayerSelect()
    {
        start_Btn.gameObject.SetActive(false);
        controls.gameObject.SetActive(false);
        settings.gameObject.SetActive(false);
        menu_bg.SetActive(false);

        foreach (var v in CharacterSelect_UI)
        {
            v.SetActive(true);
        }
    }

    public void character_indicator(GameObject portrait)
    {
        indicator.transform.position = portrait.transform.position;
        indicator.SetActive(true);


    }

    public void Char_Select(string choice)
    {
        // After both players finish, player_num_check is 0, so later clicks change neither choice.
        if (player_num_check == 1) //MEANS PLAYER 1 SELECTING
        {
            P1_selecting = true;
            if (P1_selecting && P1_canSelect)
            {
                P1_choice = choice;
            }
        }
        if (player_num_check == 2)
        {
            P2_selecting = true;
            if (P2_selecting && P2_canSelect)
            {

                P2_choice = choice;

            }
        }

    }
    public void Set_player2(bool on)
    {
        foreach (var v in player2_select)
        {
            v.SetActive(on);
        }
    }

    public void Set_player1(bool on)
    {
        foreach (var v in player1_select)
        {
            v.SetActive(on);
        }
    }

    public void P1_Done_selecting()
    {
        // An empty choice means nothing was picked yet, so pressing done does nothing.
        if (P1_choice != "")
        {
            indicator.SetActive(false);
            P1_selecting = false;
            P1_canSelect = false;
            // Moving to 2 hands Char_Select to player 2 and swaps which select widgets are
            // visible.
            player_num_check++;
            Set_player2(true);
            Set_player1(false);
        }

    }



    public void P2_Done_selecting()
    {
        if (P2_choice != "")
        {
            indicator.SetActive(false);
            P2_selecting = false;
            P2_canSelect = false;
            // A value of 0 matches neither branch in Char_Select, which locks both choices.
            player_num_check = 0; //done selecting character player 2
            player_selection_done = true;
            Swap_Ui(true);

        }


    }



    /// <summary>
    /// false spawns the chosen fighters; true destroys them and stops the death checks in Update.
    /// </summary>
    void Arrange_players(bool resetplayers)
    {
        if (!resetplayers)
        {
            foreach (var player in Ingame_characters)
            {
                //Arrange player 1
                if (player.name == P1_choice)
                {
                    // Cloned under p1_parent so check_player_Dead can find it, then moved to the
                    // spawn point and activated.
                    P1_Prefab = Instantiate(player, player.transform.position, player.transform.rotation, p1_parent);
                    P1_Prefab.GetComponent<attacking>().player_num = 1;
                    P1_Prefab.transform.position = player1_Pos.position;
                    P1_Prefab.SetActive(true);

                }

                //Arrange player 2
                if (player.name == P2_choice)
                {
                    P2_Prefab = Instantiate(player, player.transform.position, player.transform.rotation, p2_parent);
                    P2_Prefab.GetComponent<attacking>().player_num = 2;
                    P2_Prefab.transform.position = player2_Pos.position;
                    P2_Prefab.SetActive(true);
                }
            }

        }
        if (resetplayers)
        {
            player_selection_done = false;
            Destroy(P1_Prefab);
            Destroy(P2_Prefab);//destroy characters

        }
    }

    public void Swap_Ui(bool isGame_Ui)
    {
        // true hides the menu, shows the game UI and spawns fighters; false hides game and select
        // UI, restores the menu and removes fighters.
        if (isGame_Ui  == true)
        {
            foreach (var v in Menu_Ui)
            {
                v.SetActive(false);
            }

            foreach (var v in Game_Ui)
            {
                v.SetActive(true);
            }

            Arrange_players(false);

        }

        if (isGame_Ui == false)
        {
            foreach (var v in Game_Ui)
            {
  
                v.SetActive(false);

            }
            foreach (var v in CharacterSelect_UI)
            {
       
                v.SetActive(false);
                
            }
            foreach (var v in Menu_Ui)
            {
                v.SetActive(true);
            }

            Arrange_players(true);
        }

    }

    void reset_player_states()
    {

        Time.timeScale = 1f;//RESUME TIME
        paused = false;
        // Returns the select turn to player 1 and restores the widget visibility that PlayerSelect
        // expects.
        player_num_check = 1;
        P2_choice = "";
        P1_choice = "";
        P1_selecting = false;
        P2_selecting = false;
        P1_canSelect = true;
        P2_canSelect = true;
        Set_player1(true);
        Set_player2(false);
        menu_bg.SetActive(true);
        PauseMSg.SetActive(false);
        paused = false;

    }

}
