using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through example/ as the program does, after a fresh install.</summary>
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        GameController.EndNew = false;
        GoldSpawn.goldAddForNew = 0;
        BallTrigger.gameOver = false;
    }

    /// <summary>Boots with these values already saved, as on a phone that played before.</summary>
    protected static void Boot(params (string key, int value)[] saves)
    {
        foreach (var (key, value) in saves) PlayerPrefs.SetInt(key, value);
        Game.Boot();
    }

    protected static string Run(params string[] commands) => string.Concat(commands.Select(Game.Run));
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;
}
