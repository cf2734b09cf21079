using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>A new user's run of the game through host/, from scene 0, with the settings a fresh
/// start has.</summary>
class Session
{
    readonly StringWriter output = new StringWriter();
    public readonly Game Game;

    public Session(string culture = "en-US", int seed = 1)
    {
        CultureInfo.CurrentUICulture = culture == "C" ? CultureInfo.InvariantCulture : new CultureInfo(culture);
        GameValues.difficulty = 4;
        GameValues.gameMode = false;
        GameValues.mute = false;
        GameValues.gameStarted = false;
        GameValues.win = false;
        AudioListener.volume = 1;
        CatSound.playAudio = false;
        Game = new Game(output, seed);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands) Game.Run(command);
        return output.ToString().Substring(start);
    }

    /// <summary>From the title, with difficulty index and mode chosen, into the game scene.</summary>
    public string Play(int difficulty = 4, bool modeB = false)
        => Do("press Start", "press Difficulty" + (difficulty + 1), modeB ? "press ButtonB" : "press ButtonA", "wait 3", "press Play", "wait 2.5");

    public static GameObject Named(string name)
    {
        foreach (GameObject go in Engine.Objects)
            if (go.name == name) return go;
        return null;
    }
}
