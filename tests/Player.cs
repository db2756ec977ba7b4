/*
 * Base class for the test classes here. The static constructor registers the scenes once per run,
 * and the instance constructor, which xUnit runs for each test, resets prefs, the store, the
 * platform, the ad counters and the log. Parallel runs are turned off for the assembly because the
 * tests share this static state. Helpers open scenes, run typed commands and find objects by name
 * or type.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the scenes that the example builds, with its typed commands.
public abstract class Player
{
    static Player() => Scenes.Register();

    protected Player()
    {
        PlayerPrefs.DeleteAll();
        UnityPurchasing.testPays = false;
        Application.platform = RuntimePlatform.LinuxPlayer;
        ReklamScript.bannerShown = false;
        ReklamScript.interstitialsShown = 0;
        Engine.Log.Clear();
    }

    protected static void Open(string scene)
    {
        // One frame runs before the log is cleared, so start-up messages are dropped and checks
        // see only what the test causes.
        Engine.Open(scene);
        Engine.Frame();
        Engine.Log.Clear();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
    }

    protected static GameObject Obj(string name) => GameObject.Find(name);
    protected static T Find<T>() where T : Component => Object.FindObjectOfType<T>();
    protected static PlayerRay Ray => Find<PlayerRay>();
    protected static string Text(string name) => Obj(name).GetComponent<Text>().text;
    protected static bool Said(string line) => Engine.Log.Contains(line);

    protected static void Take(string item)
    {
        Do("go " + item, "press take", "wait 0.6");
        // Spaces are stripped from the held object's name before the comparison.
        Assert.Equal(item, Ray.myObjName.Replace(" ", ""));
    }
}
