/*
 * Checks the result scene (scene 2), reached by playing, sending key c and waiting 1.2 s, which
 * the asserts show ends in a loss: its labels in the system language, and where Yes and No lead.
 */
using System.Linq;
using Xunit;

public class ResultTests
{
    [Fact]
    public void ResultShowsModeDifficultyAndOutcomeInTheSystemLanguage()
    {
        Session session = new Session("pt-BR");
        session.Play(1, modeB: true);
        string result = session.Do("key c", "wait 1.2", "show");
        Assert.Contains("scene 2", result);
        string[] lines = result.Split('\n');
        // The printout writes a label's line break as a backslash and n, so each label stays on
        // one output line; difficulty index 1 shows as 2.
        Assert.Contains("OText: MODO DE JOGO : B\\nDIFICULDADE : 2", lines);
        Assert.Contains("PlayAgain: JOGAR NOVAMENTE?", lines);
        Assert.Contains("YesText: SIM", lines);
        Assert.Contains("NoText: NÃO", lines);
        Assert.Contains("WinLoseText: VoCê\\nPeRdEu!", lines);
        Assert.DoesNotContain("sound win", result);
        Assert.Equal(new[] { "<YouLose>" }, lines.Where(line => line.StartsWith("<")).ToArray());
    }

    [Fact]
    public void YesPlaysAgainAndNoGoesBackToTheMenu()
    {
        Session session = new Session();
        session.Play();
        session.Do("key c", "wait 1.2");
        string again = session.Do("press Yes", "wait 0.1", "show");
        Assert.Contains("scene 1", again);
        Assert.Contains("turn maze", again);
        Assert.Equal(23, Board.Tiles.Length);

        session.Do("key c", "wait 1.2");
        string menu = session.Do("press No", "wait 0.1", "show");
        Assert.Contains("scene 0", menu);
        Assert.Contains("[Play]", menu.Split('\n'));
    }
}
