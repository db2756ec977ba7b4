/*
 * Reads one typed command at a time and drives the engine with it: moving the player up to an
 * object, pressing an input, sending a message to a named object, or running frames for some
 * seconds. After each frame, it prints every enabled UI Text whose content changed since the last
 * print. The last values it printed are kept in a dictionary that persists between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The typed commands that stand in for the player: walking up to an object and looking at it,
// pressing a button or key, a UI click or animation event, and waiting.
public static class Commands
{
    /// <summary>
    /// Last printed text of each enabled Text. A Text missing from it counts as empty, so a new
    /// label prints only once it holds something.
    /// </summary>
    static Dictionary<Text, string> shown = new Dictionary<Text, string>();

    public static void Start()
    {
        Engine.Open("Menu");
        Frame();
    }

    public static void Run(string line)
    {
        // Splits on the first space only, so the rest keeps any further spaces, as the call case
        // needs.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "go":
                Go(rest);
                Frame();
                break;
            case "press":
                Engine.Press(rest);
                Frame();
                break;
            case "call":
                // The method is the last word, so a name may hold spaces: "call Main Camera Foo"
                // finds "Main Camera" and sends Foo. With no space, cut is -1 and Substring
                // throws, which the input loop prints as an error.
                int cut = rest.LastIndexOf(' ');
                Find(rest.Substring(0, cut)).SendMessage(rest.Substring(cut + 1));
                Frame();
                break;
            case "wait":
                // There is no extra Frame call here, since Run prints texts after each frame it
                // runs: "wait 1" is 50 frames of 0.02 s.
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture), ShowTexts);
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: go NAME, press BUTTON, call NAME METHOD, wait SECONDS");
                break;
        }
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    // Stands the player 1.5 units from the object on the way from where he is, facing it.
    static void Go(string name)
    {
        PlayerRay player = Object.FindObjectOfType<PlayerRay>();
        if (player == null || !player.myController.enabled)
        {
            Console.WriteLine("the player can't walk now");
            return;
        }
        Transform target = Find(name).transform, body = player.transform, view = Camera.main.transform;
        Vector3 way = target.position - body.position;
        // When the player already stands on the target, his facing is kept, so normalising never
        // divides by zero.
        way = way.sqrMagnitude > 1e-6f ? way.normalized : body.forward;
        body.position = target.position - way * 1.5f;
        // The body turns about the vertical axis only; the camera then tilts on its own to look
        // straight at the target.
        body.rotation = Quaternion.LookRotation(new Vector3(way.x, 0f, way.z));
        view.rotation = Quaternion.LookRotation(target.position - view.position);
    }

    static void Frame()
    {
        Engine.Frame();
        ShowTexts();
    }

    static void ShowTexts()
    {
        // A null text counts as empty.
        Dictionary<Text, string> now = Object.FindObjectsOfType<Text>().Where(t => t.enabled).ToDictionary(t => t, t => t.text ?? string.Empty);
        foreach (var (text, value) in now)
        {
            if ((shown.TryGetValue(text, out string old) ? old : string.Empty) != value)
            {
                Console.WriteLine("[" + text.gameObject.name + "] " + value);
            }
        }
        // Replacing the whole map forgets texts that were disabled or destroyed, so they print
        // again when they come back.
        shown = now;
    }
}
