// The start: builds scene 0, runs 1/60 s frames on the engine stand-in, takes typed commands and
// prints what a screen would show. Every result it prints is computed by the scripts in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    public const float FrameLength = 1 / 60f;
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    readonly TextWriter output;

    public Game(TextWriter output, int? seed = null)
    {
        this.output = output;
        Engine.Output = output;
        Scenes.Register();
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        Engine.LoadScene(0);
        Engine.Frame(FrameLength);
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        switch (words[0])
        {
            case "press":
                Press(words[1]);
                Engine.Frame(FrameLength);
                break;
            case "click":
                Vector3 cell = new Vector3(0.32f + 0.64f * int.Parse(words[1]) + 0.2f, 2.24f - 0.64f * int.Parse(words[2]) + 0.2f, 0);
                Engine.Click(Camera.main.WorldToScreenPoint(cell));
                Engine.Frame(FrameLength);
                break;
            case "key":
                Engine.Key(words[1]);
                Engine.Frame(FrameLength);
                break;
            case "wait":
                for (int frames = (int)Math.Round(float.Parse(words[1], Invariant) * 60); frames > 0 && !Engine.QuitRequested; frames--)
                    Engine.Frame(FrameLength);
                break;
            case "show":
                Show();
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
        return !Engine.QuitRequested;
    }

    /// <summary>A press reaches a button or toggle only while it is active and interactable; a
    /// toggle flips, then its handler runs.</summary>
    void Press(string name)
    {
        if (!Scenes.Presses.TryGetValue(name, out (Selectable control, Action handler) press)) return;
        GameObject go = press.control.gameObject;
        if (!go.activeInHierarchy || !press.control.interactable || !Contains(go)) return;
        if (press.control is Toggle toggle) toggle.isOn = !toggle.isOn;
        press.handler();
    }

    static bool Contains(GameObject go)
    {
        foreach (GameObject live in Engine.Objects) if (live == go) return true;
        return false;
    }

    public static T Find<T>() where T : Component
    {
        foreach (GameObject go in Engine.Objects)
            if (go.activeInHierarchy && go.GetComponent<T>() is T found) return found;
        return null;
    }

    void Show()
    {
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy) continue;
            if (go.GetComponent<Text>() is Text text) output.WriteLine(go.name + ": " + text.text.Replace("\n", "\\n"));
            if (go.GetComponent<Image>() != null) output.WriteLine("<" + go.name + ">");
            if (go.GetComponent<Button>() is Button button) output.WriteLine("[" + go.name + "]" + (button.interactable ? "" : " (off)"));
            if (go.GetComponent<Toggle>() is Toggle toggle) output.WriteLine(go.name + (toggle.isOn ? " on" : " off"));
        }
        if (Find<ScreenFader>() is ScreenFader fader && fader.GetComponent<GUITexture>().enabled)
            output.WriteLine(string.Format(Invariant, "fader {0:0.00}", fader.GetComponent<GUITexture>().color.a));
        if (Find<ScrollingBackground>() is ScrollingBackground scrolling)
            output.WriteLine(string.Format(Invariant, "background offset {0:0.000}", scrolling.GetComponent<Renderer>().material.mainTextureOffset.x));
        if (Find<dedo>() is dedo demo)
            output.WriteLine(string.Format(Invariant, "demo tile {0:0.00} mouse {1:0.00} arrow {2:0.00}",
                demo.tile.position.x, demo.mouse.position.x, demo.arrow.position.x));
        if (Find<Controls>() is Controls controls) ShowBoard(controls);
    }

    static readonly Dictionary<string, string> Marks = new Dictionary<string, string>
    {
        ["Mouse"] = "M", ["Cheese"] = "C", ["CheesePiece"] = "*", ["Screws"] = "#",
        ["Fraidy"] = "F", ["Kitty"] = "K", ["Katty"] = "A", ["Dizzy"] = "Z", ["Lazzy"] = "L",
    };

    /// <summary>6 lines of 4 cells: each tile's open sides, then what stands on it.</summary>
    void ShowBoard(Controls controls)
    {
        string[,] cells = new string[4, 6];
        for (int col = 0; col < 4; col++)
            for (int row = 0; row < 6; row++) cells[col, row] = "____";
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy || !Cell(go.transform.position, out int col, out int row)) continue;
            if (go.GetComponent<TileValues>() is TileValues tile)
                cells[col, row] = (tile.up ? "u" : ".") + (tile.down ? "d" : ".") + (tile.left ? "l" : ".") + (tile.right ? "r" : ".") + cells[col, row].Substring(4);
            else if (Marks.TryGetValue(go.name, out string mark))
                cells[col, row] += mark;
        }
        for (int row = 0; row < 6; row++)
        {
            string line = "";
            for (int col = 0; col < 4; col++) line += cells[col, row].PadRight(9);
            output.WriteLine(line.TrimEnd());
        }
        string turn = controls.attackTurn ? "over" : controls.mazeTurn ? "maze" : controls.mouseTurn ? "mouse" : "cats";
        string arrows = "";
        foreach (GameObject arrow in GameObject.FindGameObjectsWithTag("Arrow"))
            if (arrow.transform.position != new Vector3(5, 0, -1)) arrows += " " + arrow.name;
        output.WriteLine("turn " + turn);
        output.WriteLine("arrows" + (arrows == "" ? " none" : arrows));
        output.WriteLine("mouse plays " + (controls.mouse.GetComponent<Animator>().state ?? "nothing"));
    }

    static bool Cell(Vector3 p, out int col, out int row)
    {
        col = (int)Math.Round((p.x - 0.32f) / 0.64f);
        row = (int)Math.Round((2.24f - p.y) / 0.64f);
        return col >= 0 && col < 4 && row >= 0 && row < 6
            && Math.Abs(p.x - (0.32f + 0.64f * col)) < 0.32f && Math.Abs(p.y - (2.24f - 0.64f * row)) < 0.32f;
    }

    public static void Main(string[] args)
    {
        int? seed = null;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        Game game = new Game(Console.Out, seed);
        string line;
        while ((line = Console.ReadLine()) != null && game.Run(line)) { }
    }
}
