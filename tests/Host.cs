/*
 * Puts the game into a known starting state for each test and drives it from outside. Launch
 * destroys the last scene, gives the new one its own temporary save folder, resets the static
 * flags and the random seed, then adds a Loader and runs the engine for 0.05 s. Run does the same
 * for a returning player and then presses PlayButton. The other helpers move objects onto the
 * player, press buttons, capture console output and read texts and saved stats.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game in a fresh data folder, as a new launch would, and drives it.</summary>
static class Host
{
    public static void Launch(PlayerStats saved = null)
    {
        // The last launch's scene ends first, in its own data folder, so that nothing of it writes into the next.
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>()) UnityEngine.Object.Destroy(c.gameObject);
        Engine.Frame();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString()));
        if (saved != null) FileManager.SavePlayerStats(saved);
        Time.timeScale = 1;
        GameManager.started = GameManager.isLevelPassed = Player.controlsEnabled = false;
        Player.isAlive = true;
        // A fixed seed gives every launch the same generated world, so what a test finds at a
        // given time is the same on every run.
        UnityEngine.Random.InitState(7);
        new GameObject("Loader").AddComponent<Loader>();
        Engine.Run(0.05f);
    }

    public static Player Run(int level = 1, int deathCount = 0)
    {
        Launch(new PlayerStats { currentLevel = level, isFirstTime = false, deathCount = deathCount });
        Click("PlayButton");
        return Player;
    }

    public static void Touch(Component thing, Player player)
    {
        thing.transform.position = player.transform.position;
        Engine.Run(0.1f);
    }

    public static void Click(string button)
    {
        // Press returns false for a hidden or non-interactable button, so the test fails with that
        // button's name.
        Assert.True(GameObject.Find(button).GetComponent<Button>().Press(), button + " is not active");
        Engine.Frame();
    }

    public static string Output(Action act)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static PlayerStats Saved => FileManager.GetPlayerStatsFromFile();
    public static Player Player => UnityEngine.Object.FindObjectOfType<Player>();
}
