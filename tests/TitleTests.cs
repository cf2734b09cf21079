/*
 * Drives the title scene through Session and reads its printout: a "fader" line while a fade runs,
 * "Name: text" label lines, and buttons as "[Name]", with " (off)" when turned off. It covers the
 * fade-in and the localized start label, the menu defaults, the difficulty and mode buttons, the
 * instructions demo, the sound switch across scenes, the Play fade, Quit, and leaving the game
 * back to the menu.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
    static string[] Lines(string output) => output.Split('\n', StringSplitOptions.RemoveEmptyEntries);

    /// <summary>
    /// The value after "fader " is parsed with the invariant culture whatever culture the session
    /// set, and Single fails unless there is exactly one fader line.
    /// </summary>
    static float Fader(string output)
        => float.Parse(Lines(output).Single(line => line.StartsWith("fader ")).Substring(6), System.Globalization.CultureInfo.InvariantCulture);

    static readonly string[] MenuButtons = { "Difficulty1", "Difficulty2", "Difficulty3", "Difficulty4", "Difficulty5", "Difficulty6", "Difficulty7", "Difficulty8", "ButtonA", "ButtonB", "Play", "Quit" };

    /// <summary>
    /// Results keep MenuButtons order, so the expected arrays below list buttons in that order.
    /// </summary>
    static string[] OffButtons(string output) => MenuButtons.Where(name => Lines(output).Contains("[" + name + "] (off)")).ToArray();

    [Theory]
    [InlineData("C", "START")]
    [InlineData("pt-BR", "INICIAR")]
    [InlineData("ja-JP", "はじめ")]
    [InlineData("es-ES", "EMPEZAR")]
    [InlineData("de-DE", "ANFANGEN")]
    public void OpeningFadesInWithTheStartButtonInTheSystemLanguage(string culture, string start)
    {
        // "C" becomes the invariant culture in Session, which shows the English label.
        Session session = new Session(culture);
        string opening = session.Do("show");
        Assert.InRange(Fader(opening), 0.9f, 1);
        Assert.Contains("StartText: " + start, Lines(opening));
        Assert.Contains("SoundSwitch on", Lines(opening));
        Material background = Game.Find<ScrollingBackground>().GetComponent<Renderer>().material;
        float offset = background.mainTextureOffset.x;

        Assert.DoesNotContain("fader", session.Do("wait 3", "show"));
        Assert.True(background.mainTextureOffset.x > offset);
    }

    [Fact]
    public void StartOpensTheMenuWithDifficultyFourAndModeASelected()
    {
        string menu = new Session().Do("press Start", "show");
        Assert.DoesNotContain("<Logo>", menu);
        Assert.DoesNotContain("Copyright", menu);
        Assert.Contains("GameModeText: gAmE mOdE", Lines(menu));
        Assert.Contains("DifficultyText: dIfFiCulTy", Lines(menu));
        Assert.Contains("QuitText: QUIT", Lines(menu));
        Assert.Contains("InfoButton on", Lines(menu));
        // Difficulty index 4 is the fifth button and mode A is gameMode false, the values Session
        // resets, so those two start off.
        Assert.Equal(new[] { "Difficulty5", "ButtonA" }, OffButtons(menu));
        // The other ten print without the off mark.
        Assert.Equal(MenuButtons.Length - 2, MenuButtons.Count(name => Lines(menu).Contains("[" + name + "]")));
    }

    [Fact]
    public void ADifficultyButtonStoresItsLevelAndIsTheOnlyOneOff()
    {
        Session session = new Session();
        string menu = session.Do("press Start", "press Difficulty2", "show");
        Assert.Equal(new[] { "Difficulty2", "ButtonA" }, OffButtons(menu));
        // The stored level is the button number minus one.
        Assert.Equal(1, GameValues.difficulty);

        // Pressing the button that is already off leaves a changed level alone.
        GameValues.difficulty = 6;
        session.Do("press Difficulty2");
        Assert.Equal(6, GameValues.difficulty);
    }

    [Fact]
    public void ModeButtonsSwapWhichOneIsOff()
    {
        Session session = new Session();
        Assert.Equal(new[] { "Difficulty5", "ButtonB" }, OffButtons(session.Do("press Start", "press ButtonB", "show")));
        Assert.True(GameValues.gameMode);
        Assert.Equal(new[] { "Difficulty5", "ButtonA" }, OffButtons(session.Do("press ButtonA", "show")));
        Assert.False(GameValues.gameMode);
    }

    [Fact]
    public void InstructionsShowTheLabelsAndPlayTheDemoThenGiveBackTheMenu()
    {
        Session session = new Session();
        string info = session.Do("press Start", "press InfoButton", "show");
        Assert.DoesNotContain("[Play]", info);
        Assert.Contains("Info1: gAmE mOdE a", Lines(info));
        Assert.Contains("Info2: Take the MOUSE to the CHEESE", Lines(info));
        Assert.Contains("Info8: ThAnK yOu\\nFoR PlAyInG!", Lines(info));
        Assert.Contains("BackToMain: Back to the main menu →", Lines(info));
        Assert.Contains("SoundOnOffText: ON/OFF Sound ( ♪ )", Lines(info));
        // The demo steps tile and mouse from −0.64 to 0 after 1.2 s, the mouse on to 0.64 after
        // another second, and everything back to the start after one more.
        Assert.Contains("demo tile -0.64 mouse -0.64 arrow 0.00", Lines(info));
        Assert.Contains("demo tile 0.00 mouse 0.00 arrow 0.64", Lines(session.Do("wait 1.2", "show")));
        Assert.Contains("demo tile 0.00 mouse 0.64 arrow 0.64", Lines(session.Do("wait 1", "show")));
        Assert.Contains("demo tile -0.64 mouse -0.64 arrow 0.00", Lines(session.Do("wait 1", "show")));

        string menu = session.Do("press InfoButton", "show");
        Assert.Contains("[Play]", Lines(menu));
        Assert.DoesNotContain("Info1", menu);
        Assert.DoesNotContain("demo", menu);
    }

    [Fact]
    public void SoundSwitchMutesOnTheTitleAndInTheGame()
    {
        Session session = new Session();
        Assert.Contains("SoundSwitch off", Lines(session.Do("press SoundSwitch", "show")));
        Assert.True(GameValues.mute);
        // Muting also sets the listener volume to zero.
        Assert.Equal(0, AudioListener.volume);

        string game = session.Play();
        Assert.Contains("scene 1", game);
        Assert.DoesNotContain("sound", game);

        Vector3 slot = Camera.main.GetComponent<Maze>().slot.position;
        // The click goes to a board point on the far side from the empty slot, which makes a
        // bzzbzz sound only while sound is on.
        string far = "click " + (slot.x < 1.28f ? 3 : 0) + " " + (slot.y > 0.64f ? 5 : 0);
        Assert.DoesNotContain("sound", session.Do(far, "wait 1"));
        Assert.Contains("SoundSwitch on", Lines(session.Do("press SoundSwitch", "show")));
        Assert.Contains("sound bzzbzz", session.Do(far));
        // After a second the switch is pressed again, so the same click is silent once more.
        Assert.DoesNotContain("sound", session.Do("wait 1", "press SoundSwitch", far));
    }

    [Fact]
    public void PlayFadesToBlackThenLoadsTheGameEvenDuringTheFadeIn()
    {
        Session session = new Session();
        string halfway = session.Do("press Start", "wait 0.5", "press Play", "wait 1", "show");
        Assert.DoesNotContain("scene 1", halfway);
        // One second after Play, pressed 0.5 s into the menu, the scene has not changed and the
        // fader is partway.
        Assert.InRange(Fader(halfway), 0.3f, 0.95f);
        string game = session.Do("wait 1.5", "show");
        Assert.Contains("scene 1", game);
        Assert.Contains("turn maze", Lines(game));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Session session = new Session();
        Assert.Contains("quit", session.Do("press Start", "press Quit"));
        // Run returns false once the program has quit.
        Assert.False(session.Game.Run("show"));
    }

    [Fact]
    public void LeavingTheGameOpensTheMenuDirectly()
    {
        Session session = new Session();
        session.Play();
        string title = session.Do("press Exit", "wait 0.1", "show");
        Assert.Contains("scene 0", title);
        Assert.Contains("[Play]", Lines(title));
        Assert.DoesNotContain("<Logo>", title);
        Assert.Contains("QuitText: QUIT", Lines(title));
    }
}
