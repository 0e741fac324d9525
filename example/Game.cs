// The host's part: runs frames and takes the typed commands click, down, up and wait, with a status
// line after each.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Game
{
    /// <summary>
    /// Starts a new scene first, as each GameObject registers with SceneManager when it is built;
    /// Build then sets the fields that Click and Status use.
    /// </summary>
    public Game()
    {
        SceneManager.NewScene();
        Build();
    }

    /// <summary>
    /// Words are split on runs of spaces: the first is the command and the next two are its
    /// arguments, and any more are ignored. "click Foo x" calls Click("Foo", "x"), an empty line
    /// runs nothing, and every line returns the status, even one that failed.
    /// </summary>
    public string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        string arg = words.Length > 1 ? words[1] : null;
        if (command == "click") Click(arg, words.Length > 2 ? words[2] : null);
        else if (command == "down" || command == "up") Key(arg, command == "down");
        else if (command == "wait") Wait(arg);
        else if (command != "") Console.WriteLine("unknown command: " + command);
        return Status();
    }

    // A UI button: it calls that Menu_Manager method.
    void Click(string method, string arg)
    {
        // Only public instance methods declared on Menu_Manager itself qualify, so inherited
        // MonoBehaviour methods can't be clicked; an overloaded name makes GetMethod throw
        // AmbiguousMatchException.
        MethodInfo m = method == null ? null
            : typeof(Menu_Manager).GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        if (m == null)
        {
            Console.WriteLine("unknown method: " + method);
            return;
        }
        ParameterInfo[] parameters = m.GetParameters();
        object[] args = null;
        if (parameters.Length > 0)
        {
            // Only the first parameter is filled from the text. Null means the word is missing,
            // names no active object, or is not a bool.
            object value = Arg(parameters[0].ParameterType, arg);
            if (value == null)
            {
                Console.WriteLine(method + " needs " + parameters[0].ParameterType.Name + " " + parameters[0].Name);
                return;
            }
            args = new[] { value };
        }
        try
        {
            m.Invoke(menu, args);
        }
        catch (TargetInvocationException e)
        {
            // Exceptions from inside the method arrive wrapped; logging the inner one keeps the
            // session going, as a failing message does in MonoBehaviour.Call.
            Debug.LogException(e.InnerException);
        }
    }

    /// <summary>
    /// GameObject arguments are looked up by name among active objects only, and bool takes true or
    /// false in any case. Any other parameter type receives the raw text.
    /// </summary>
    static object Arg(Type type, string text)
    {
        if (text == null) return null;
        if (type == typeof(GameObject)) return GameObject.Find(text);
        if (type == typeof(bool)) return bool.TryParse(text, out bool b) ? b : null;
        return text;
    }

    static void Key(string name, bool down)
    {
        // Enum.TryParse also accepts numbers, so "down 2" presses D, while IsDefined refuses a
        // number with no member, such as 99; None is refused too.
        if (!Enum.TryParse(name, out KeyCode key) || !Enum.IsDefined(key) || key == KeyCode.None)
            Console.WriteLine("unknown key: " + name);
        else if (down)
            Input.Press(key);
        else
            Input.Release(key);
    }

    // Lets the game run that long, 50 frames a second.
    static void Wait(string seconds)
    {
        if (!double.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out double s) || s < 0)
        {
            Console.WriteLine("wait needs seconds: " + seconds);
            return;
        }
        // The count is rounded half to even: wait 1 runs 50 frames, wait 0.03 runs 2 (1.5) and
        // wait 0.01 runs none (0.5). At timeScale 1 each frame is 0.02 s of Time.deltaTime.
        for (int i = 0; i < Math.Round(s * 50); i++)
            SceneManager.Frame();
    }

    // The UI objects shown, the active camera, the cursor, and each player on stage with the HUD's view of it.
    public string Status()
    {
        var line = new StringBuilder("ui:");
        foreach (GameObject go in ui)
            if (go.activeInHierarchy) line.Append(' ').Append(go.name);
        line.Append(" | cam: ").Append(cutsceneCam.gameObject.activeInHierarchy ? "cam" : mainCam.gameObject.activeInHierarchy ? "main_cam" : "none");
        line.Append(" | cursor: ").Append(Cursor.visible ? "shown " : "hidden ").Append(Cursor.lockState);
        foreach (Transform parent in new[] { menu.p1_parent, menu.p2_parent })
        {
            // An inactive character is skipped like an empty slot. player_num, not the slot, picks
            // the HUD widgets, and any number but 1 reads P2's.
            stats1 p = parent.GetComponentInChildren<stats1>();
            if (p == null) continue;
            int num = p.GetComponent<attacking>().player_num;
            (Slider h, Slider e, Image points) = num == 1 ? (p.p1_H, p.p1_E, p.P1_points) : (p.p2_H, p.p2_E, p.P2_points);
            line.Append(string.Format(CultureInfo.InvariantCulture, " | P{0} {1} hp {2:0.#} en {3:0.#} sp {4} at {5} hud {6:0.#}/{7:0.#}/{8}",
                num, p.gameObject.name, p.health, p.Energy, p.Special_count, p.transform.position, h.value, e.value, points.sprite?.name));
        }
        return line.ToString();
    }
}
