// The scene that the scripts expect, built as Unity would load it from the scene file: each object
// with its components and the fields that the scripts read (private [SerializeField] ones by
// reflection, as Unity's loader does). The ground's top is y = 0.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public partial class Game
{
    /// <summary>
    /// This is set last in Build; Click invokes its methods and Status reads its two player
    /// parents.
    /// </summary>
    Menu_Manager menu;
    /// <summary>
    /// Status names whichever of these is active; the Game_manager holds the same two cameras.
    /// </summary>
    Camera mainCam, cutsceneCam;
    /// <summary>
    /// Status prints the active ones among these, in the order Build adds them.
    /// </summary>
    readonly List<GameObject> ui = new List<GameObject>();

    static readonly string[] sounds =
    {
        "narutohurt1", "narutohurt2", "narutoveryhurt", "narutohit1", "narutohit2", "narutojump", "narutocharge",
        "sasukehurt1", "sasukehurt2", "sasukeveryhurt", "sasukehit1", "sasukehit2", "sasukejump", "sasukecharge",
        "narutoclone", "narutoSK", "firestyle", "fbjutsu", "rasengan", "massiverasengan", "chidori"
    };

    // A trigger, or parameter=value, -> the events that its clip calls, and when.
    static readonly Dictionary<string, (string, float)[]> characterClips = new Dictionary<string, (string, float)[]>
    {
        // Times are seconds after the trigger: atk3 sends DealDamage and play_hit_sound at 0.1 s
        // and KnockBack at 0.15 s, unless another listed clip starts first and drops them. Keys
        // with = come from Animator.Change, so "jumping=1" matches SetInteger("jumping", 1), and
        // only when the value changes.
        ["atk1"] = new[] { ("DealDamage", 0.1f), ("play_hit_sound", 0.1f) },
        ["atk2"] = new[] { ("DealDamage", 0.1f), ("play_hit_sound", 0.1f) },
        ["atk3"] = new[] { ("DealDamage", 0.1f), ("play_hit_sound", 0.1f), ("KnockBack", 0.15f) },
        ["jumping=1"] = new[] { ("StartJump", 0.05f), ("StopJump", 0.4f) },
        ["knocked"] = new[] { ("Recover", 0.3f) },
        ["shuriken"] = new[] { ("Shuriken", 0.2f) },
        ["fireballJutsu"] = new[] { ("FlameJutsu", 0.3f) },
        ["Start_R"] = new[] { ("Start_R", 0.5f), ("Fail_R", 0.8f) },
        ["rasengan"] = new[] { ("Rasengan", 0.5f), ("allow_moves", 1f) },
        ["chidori"] = new[] { ("chidoriRun", 0.2f), ("Chidori_AOE", 0.6f), ("chidori_fail", 0.8f) },
        ["ChidoriHit"] = new[] { ("chidoriDamage", 0.3f), ("ChidoriHit", 0.6f), ("allow_moves", 1f) },
        ["clones"] = new[] { ("KunaiThrow", 0.3f) },
        ["clone_R"] = new[] { ("cloneDamage", 0.5f), ("removeClones", 1f) },
    };

    /// <summary>
    /// Shared objects (walls, cameras, HUD, cutscene points) are built outside the character
    /// templates, so Instantiate leaves the copies pointing at them. AddComponent awakens a
    /// MonoBehaviour at once on an active object, which is why some objects are made inactive
    /// before they are filled.
    /// </summary>
    void Build()
    {
        // The ground is 30 wide and 1 tall at y = -0.5, so its top is y = 0. Each Border is 1 wide
        // and 20 tall at y = 5, making a wall from y = -5 to 15 at x = -10 and at x = 10.
        Collider(Make("ground", null, 0, -0.5f), 30, 1).gameObject.tag = "ground";
        Collider(Make("Border", null, -10, 5), 1, 20).gameObject.tag = "Border";
        Collider(Make("Border", null, 10, 5), 1, 20).gameObject.tag = "Border";

        GameObject managerObject = Make("Game_manager");
        var manager = managerObject.AddComponent<Game_manager>();
        manager.animator = managerObject.AddComponent<Animator>();
        // Either cutscene trigger on the manager's animator sends Reset_Cam 1.2 s later, and both
        // keys share one array.
        manager.animator.clips["chidori"] = manager.animator.clips["rasengan"] = new[] { ("Reset_Cam", 1.2f) };
        manager.main_cam = mainCam = Make("main_cam").AddComponent<Camera>();
        manager.cam = cutsceneCam = Make("cam", null, 0, 0, false).AddComponent<Camera>();

        // Made inactive so that AddComponent doesn't run Audiomanager's Awake yet; SetActive(true)
        // runs it once sounds is filled.
        GameObject audio = Make("Audiomanager", null, 0, 0, false);
        audio.AddComponent<Audiomanager>().sounds = System.Array.ConvertAll(sounds,
            s => new Sound { name = s, clip = new AudioClip { name = s }, volume = 1, pitch = 1 });
        audio.SetActive(true);

        Transform canvas = Make("Canvas").transform;
        Transform menuPanel = Make("Menu", canvas).transform;
        GameObject bg = Make("menu_bg", menuPanel);
        Button start = Make("start_Btn", menuPanel).AddComponent<Button>();
        Button controls = Make("controls_Btn", menuPanel).AddComponent<Button>();
        Button settings = Make("settings_Btn", menuPanel).AddComponent<Button>();
        // CharacterSelect, Controls and the HUD start hidden, which also hides P1_label under
        // CharacterSelect. The first status shows only menu_bg and the three buttons.
        Transform select = Make("CharacterSelect", menuPanel, 0, 0, false).transform;
        GameObject p1Label = Make("P1_label", select);
        GameObject p2Label = Make("P2_label", select, 0, 0, false);
        // The portraits sit in no field. A click argument can reach them by name through
        // GameObject.Find, but only while CharacterSelect is shown.
        Make("naruto1_portrait", select, -2, 3);
        Make("sasuke1_portrait", select, 2, 3);
        GameObject indicator = Make("indicator", select, 0, 0, false);
        GameObject controlsPanel = Make("Controls", menuPanel, 0, 0, false);
        Transform hud = Make("HUD", canvas, 0, 0, false).transform;
        GameObject pause = Make("PauseMSg", hud, 0, 0, false);
        ui.AddRange(new[] { bg, start.gameObject, controls.gameObject, settings.gameObject, select.gameObject, p1Label, p2Label,
            indicator, controlsPanel, hud.gameObject, pause });

        // Cutscene anchors at ground level, made as roots so that a copied character's references
        // stay on these shared objects. Character assigns them by index in this order.
        var points = new Transform[7];
        string[] pointNames = { "Chidori_Pos", "Chi_Enemy_Pos", "player_cutscene_Pos", "naruto_RasenganPos", "naruto_RasenganPos2", "Nar_Enemy_Ras", "enemy_Clone_Ras" };
        float[] pointX = { -1, 0.5f, -6, 1.5f, 2.5f, 0, 0 };
        for (int i = 0; i < points.Length; i++) points[i] = Make(pointNames[i], null, pointX[i], 0).transform;

        // The templates come before the HUD widgets. The loop below then gives both the same
        // sliders, point images and digit sets, so every copy refers to one shared HUD.
        GameObject[] characters = { Character("naruto1", manager, points), Character("sasuke1", manager, points) };
        Slider p1H = Make("p1_health", hud).AddComponent<Slider>(), p1E = Make("p1_energy", hud).AddComponent<Slider>();
        Slider p2H = Make("p2_health", hud).AddComponent<Slider>(), p2E = Make("p2_energy", hud).AddComponent<Slider>();
        Image p1Points = Make("P1_points", hud).AddComponent<Image>(), p2Points = Make("P2_points", hud).AddComponent<Image>();
        Image[] p1Digits = Digits(hud), p2Digits = Digits(hud);
        foreach (GameObject c in characters)
        {
            var stats = c.GetComponent<stats1>();
            (stats.p1_H, stats.p1_E, stats.p2_H, stats.p2_E) = (p1H, p1E, p2H, p2E);
            (stats.P1_points, stats.P2_points, stats.P1_points_ui, stats.P2_points_ui) = (p1Points, p2Points, p1Digits, p2Digits);
        }

        // Added to an active object, so its Awake runs here, before any field below is set. Its
        // private serialized fields are filled through Set, and the rest are public.
        menu = Make("Menu_Manager").AddComponent<Menu_Manager>();
        Set(menu, "start_Btn", start);
        Set(menu, "controls", controls);
        Set(menu, "settings", settings);
        Set(menu, "Ingame_characters", characters);
        Set(menu, "CharacterSelect_UI", new[] { select.gameObject });
        Set(menu, "Menu_Ui", new[] { menuPanel.gameObject, start.gameObject, controls.gameObject, settings.gameObject });
        Set(menu, "Game_Ui", new[] { hud.gameObject });
        Set(menu, "Settings_Ui", new[] { controlsPanel });
        Set(menu, "player1_select", new[] { p1Label });
        Set(menu, "player2_select", new[] { p2Label });
        Set(menu, "PauseMSg", pause);
        Set(menu, "menu_bg", bg);
        menu.indicator = indicator;
        menu.P1_canSelect = true;
        // Spawn points at ground level at x = -4 and x = 4, 8 apart and well inside the walls at x
        // = ±10.
        menu.player1_Pos = Make("player1_Pos", null, -4, 0).transform;
        menu.player2_Pos = Make("player2_Pos", null, 4, 0).transform;
        // Empty active roots for the spawned players; Status looks under each of them for a
        // stats1.
        menu.p1_parent = Make("p1_parent").transform;
        menu.p2_parent = Make("p2_parent").transform;

        // SetAxis takes the negative key, then the positive one. On Horizontal, holding A gives +1
        // and D gives -1; on Horizontal1, LeftArrow gives +1 and RightArrow -1; holding both gives
        // 0.
        Input.SetAxis("Horizontal", KeyCode.D, KeyCode.A);
        Input.SetAxis("Horizontal1", KeyCode.RightArrow, KeyCode.LeftArrow);
    }

    // An inactive character template; Menu_Manager instantiates it for a player.
    static GameObject Character(string name, Game_manager manager, Transform[] points)
    {
        // Inactive, so the template's behaviours never Awake. A copy keeps activeSelf false and
        // awakens only when it is set active.
        GameObject c = Make(name, null, 0, 0, false);
        c.tag = "character";
        c.AddComponent<Rigidbody2D>();
        // A solid 1×2 body offset to y = 1 spans local y 0 to 2. The 1.6×2.2 trigger spans x -0.8
        // to 0.8 and y -0.15 to 2.05.
        Collider2D body = Collider(c, 1, 2, 0, 1);
        Collider(c, 1.6f, 2.2f, 0, 0.95f).isTrigger = true;
        var animator = c.AddComponent<Animator>();
        // One dictionary serves both characters and all their copies. Animator.Copy copies only
        // its values, and Instantiate remaps only arrays and Unity objects, so clips stay shared.
        animator.clips = characterClips;
        var stats = c.AddComponent<stats1>();
        var attack = c.AddComponent<attacking>();
        var moves = c.AddComponent<Movesets>();
        var moving = c.AddComponent<player_moving>();

        stats.animator = animator;
        // These are children of the character, so Instantiate copies them and points the copy's
        // fields at its own ones. The same holds for Shield, ChargeE and the projectiles below.
        stats.player_indicator1 = Make("player_indicator1", c.transform, 0, 2.5f, false);
        stats.player_indicator2 = Make("player_indicator2", c.transform, 0, 2.5f, false);
        stats.Sub_point1 = Make("Sub_point1", c.transform, -2, 0).transform;

        moves.stats = stats;
        moves.manager = manager;
        moves.animator = animator;
        moves.move = moving;
        moves.scrip = attack;
        moves.Shield = Make("Shield", c.transform, 0, 1, false);
        moves.ChargeE = Make("ChargeE", c.transform, 0, 1, false);
        // ChargeEffect is private, hence Set. The particle system sits on ChargeE, so each copy
        // gets its own.
        Set(moves, "ChargeEffect", moves.ChargeE.AddComponent<ParticleSystem>());
        (moves.Chidori_Pos, moves.Chi_Enemy_Pos, moves.player_cutscene_Pos, moves.naruto_RasenganPos) = (points[0], points[1], points[2], points[3]);
        (moves.naruto_RasenganPos2, moves.Nar_Enemy_Ras, moves.enemy_Clone_Ras) = (points[4], points[5], points[6]);

        Set(moving, "animator", animator);
        Set(moving, "body_collider", body);

        // The name picks the kit: naruto1 gets the shadow clone, clones, kunai and shuriken, and
        // any other name gets the fireball and FbPoint.
        if (name == "naruto1")
        {
            // The clone stands 1.5 in front of the character's origin, with a 2×2 box from local y
            // 0 to 2.
            GameObject clone = Make("clone", c.transform, 1.5f, 0, false);
            clone.AddComponent<shadowClone>().naruto = moves;
            Collider(clone, 2, 2, 0, 1);
            moves.clone = clone;
            moves.clones = new[] { Make("clones1", c.transform, 0, 0, false), Make("clones2", c.transform, 0, 0, false) };

            GameObject kunai = Make("kunai", c.transform, 1.2f, 1, false);
            var thrown = kunai.AddComponent<kunai1>();
            (thrown.movesets, thrown.character_GO) = (moves, c);
            var kunaiBody = kunai.AddComponent<Rigidbody2D>();
            (kunaiBody.gravityScale, kunaiBody.mass) = (0, 0.02f);
            Collider(kunai, 0.5f, 0.2f).isTrigger = true;
            moves.kunai = kunai;

            GameObject star = Make("shuriken", c.transform, 1.2f, 1, false);
            star.AddComponent<shuriken>().parent_ = c;
            star.AddComponent<Rigidbody2D>().gravityScale = 0;
            Collider(star, 0.3f, 0.3f);
            moves.shuriken = star;
        }
        else
        {
            GameObject fireball = Make("fireball", c.transform, 1.2f, 1, false);
            fireball.AddComponent<fireball1>().parent_ = c;
            fireball.AddComponent<Rigidbody2D>().gravityScale = 0;
            Collider(fireball, 0.6f, 0.6f);
            // The fireball has its own Animator: an explode trigger sends BurnOut to the fireball
            // 0.1 s later.
            fireball.AddComponent<Animator>().clips["explode"] = new[] { ("BurnOut", 0.1f) };
            moves.fireball = fireball;
            moves.FbPoint = Make("FbPoint", c.transform, 1.2f, 1).transform;
        }
        return c;
    }

    // Ten images whose sprites are named for 0 to 9.
    static Image[] Digits(Transform hud)
    {
        // digits[i] carries a sprite named i, so digits[7].sprite.name is "7". The P1_points and
        // P2_points images start with no sprite, so Status prints nothing after their last slash.
        var digits = new Image[10];
        for (int i = 0; i < digits.Length; i++)
        {
            digits[i] = Make("point" + i, hud, 0, 0, false).AddComponent<Image>();
            digits[i].sprite = new Sprite { name = i.ToString() };
        }
        return digits;
    }

    /// <summary>
    /// The constructor registers the object as a root, and SetParent moves it under parent. The
    /// position is set afterwards and is local, so the indicators sit 2.5 above the character's
    /// origin.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    static Collider2D Collider(GameObject go, float width, float height, float x = 0, float y = 0)
    {
        var c = go.AddComponent<Collider2D>();
        c.size = new Vector2(width, height);
        c.offset = new Vector2(x, y);
        return c;
    }

    /// <summary>
    /// Finds public or private fields of the runtime type, plus public inherited ones, but not
    /// private fields of a base class. A wrong name makes GetField return null, and the call throws
    /// NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
