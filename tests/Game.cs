/*
 * Shared test helpers: New clears the statics and saved prefs that outlive a test, Load switches
 * to a build-index scene and then calls Host.Frame, and Arena starts scene 1 with two chosen tank
 * IDs. The rest build bare objects, find a single match or a nested child, and capture console
 * text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a new run of the game as example/ builds it, and reads what the scripts keep.</summary>
static class Game
{
    public static void New()
    {
        // PlayerPrefs and the Global statics survive from one test to the next, so both are zeroed
        // here; the assembly turns off parallel tests because this state is shared.
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Global.player_1_tank_ID = Global.player_2_tank_ID = 0;
        Global.player_1_victory_count = Global.player_2_victory_count = Global.rounds_for_ads_count = 0;
        Translator.SelectLanguage(0);
        Scenes.Register();
    }

    public static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    public static void Arena(int tank1 = 0, int tank2 = 3)
    {
        New();
        Global.player_1_tank_ID = tank1;
        Global.player_2_tank_ID = tank2;
        Load(1);
    }

    public static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Single throws unless exactly one T exists, so One also fails on duplicates.
    /// </summary>
    public static T One<T>() where T : Object => Object.FindObjectsOfType<T>().Single();
    public static GameObject Part(string root, string path) => GameObject.Find(root).transform.Find(path).gameObject;

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        // finally puts Console.Out back even when the action throws.
        try { action(); } finally { Console.SetOut(console); }
        return writer.ToString();
    }
}
