/*
 * Drives whole game rounds through Session and checks the board, sounds and turns that follow.
 * Each test makes a Session, with a fixed seed where it needs a known layout, and plays a level by
 * difficulty and mode. It then feeds commands such as clicks, waits, keys and presses, and
 * searches the text Do returns for lines such as sound, turn, scene and banners. State is read
 * back through Board and Session.Named. Some tests move objects or rewrite tile flags between
 * commands to force a case. Positions are compared with Vector3's approximate ==, and distances to
 * three decimals, since cells are 0.64 apart.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// The order matters: tests below index these names, with 0 Fraidy, 1 Kitty, 3 Dizzy and 4
    /// Lazzy.
    /// </summary>
    static readonly string[] CatNames = { "Fraidy", "Kitty", "Katty", "Dizzy", "Lazzy" };

    static GameObject Mouse => Board.Controls.mouse;

    /// <summary>
    /// Keeps CatNames order, so the expected arrays in the theory data must list cats in that
    /// order.
    /// </summary>
    static string[] CatsOnBoard() => CatNames.Where(name => Board.OnBoard(Session.Named(name))).ToArray();

    [Theory]
    [InlineData(4, new[] { "Fraidy", "Dizzy", "Lazzy" })]
    [InlineData(7, new[] { "Fraidy", "Kitty", "Katty", "Dizzy", "Lazzy" })]
    public void ModeALevelFillsTheBoardAroundTheSlotWithCheeseAndCatsByDifficulty(int difficulty, string[] cats)
    {
        new Session().Play(difficulty);
        Vector3 mouse = Mouse.transform.position, slot = Board.Controls.slot.position;
        // The four columns by six rows give 24 cells, and 23 tiles leave one free for the slot;
        // the distinct click strings show that no two tiles share a cell.
        Assert.Equal(23, Board.Tiles.Length);
        Assert.Equal(23, Board.Tiles.Select(tile => Board.Click(tile.transform.position)).Distinct().Count());
        Assert.Null(Board.TileAt(slot));
        // The mouse starts exactly one cell from the slot.
        Assert.Equal(0.64f, Vector3.Distance(mouse, slot), 3);
        Vector3[] corners = { Board.Cell(0, 0), Board.Cell(3, 0), Board.Cell(0, 5), Board.Cell(3, 5) };
        Assert.All(corners, corner => Assert.True(Board.TileAt(corner).deadEnd));
        Assert.Contains(mouse, corners);
        Vector3 cheese = Session.Named("Cheese").transform.position;
        // The cheese mirrors the mouse through the board's centre: a mouse at Cell(0, 0), which is
        // (0.32, 2.24), puts it at (2.24, -0.96), which is Cell(3, 5).
        Assert.True(cheese == new Vector3(2.56f - mouse.x, 1.28f - mouse.y, 0));
        Assert.Equal(cats, CatsOnBoard());
        Vector3[] screws = GameObject.FindGameObjectsWithTag("Screws").Select(s => s.transform.position).ToArray();
        // The array comparison is order-sensitive, so the cheese's screws must be made before the
        // mouse's.
        Assert.Equal(difficulty >= 7 ? new[] { cheese, mouse } : new[] { cheese }, screws);
        Assert.True(Board.TileAt(cheese).cheese && Board.TileAt(cheese).locked);
        Assert.True(Session.Named("Iris").transform.position == mouse);
    }

    [Theory]
    [InlineData(4, 21)]
    [InlineData(1, 22)]
    public void ModeBLevelPutsAPieceOnEveryCellButTheSlotMouseAndLazzy(int difficulty, int pieces)
    {
        new Session().Play(difficulty, modeB: true);
        GameObject[] all = GameObject.FindGameObjectsWithTag("CheesePiece");
        Assert.Equal(pieces, all.Length);
        Assert.DoesNotContain(all, piece => piece.transform.position == Mouse.transform.position
            || piece.transform.position == Session.Named("Lazzy").transform.position);
        Assert.False(Board.OnBoard(Session.Named("Cheese")));
    }

    [Fact]
    public void ATileBesideTheSlotSlidesInCarryingTheMouseAndTheMouseTurnBegins()
    {
        Session session = new Session();
        session.Play();
        // The mouse starts on a corner tile beside the slot, so that tile can slide.
        Vector3 corner = Mouse.transform.position, slot = Board.Controls.slot.position;
        TileValues tile = Board.TileAt(corner);

        // 0.4 seconds lets the slide finish before the positions are read.
        Assert.Contains("sound woodpop", session.Do(Board.Click(corner), "wait 0.4"));
        Assert.True(tile.transform.position == slot);
        Assert.True(Mouse.transform.position == slot);
        Assert.Contains("turn mouse", session.Do("wait 0.5", "show"));
        // The emptied corner becomes the new slot.
        Assert.True(Board.Controls.slot.position == corner);
    }

    [Fact]
    public void ATileAwayFromTheSlotBuzzesAndBlinksTheTilesBesideTheSlot()
    {
        Session session = new Session();
        session.Play();
        Vector3 slot = Board.Controls.slot.position;
        // Picks a column and a row on the far side from the slot. A slot at Cell(0, 1), which is
        // (0.32, 1.60), gives Cell(2, 4), several cells away.
        Vector3 far = Board.Cell(slot.x < 1.28f ? 2 : 1, slot.y > 0.64f ? 4 : 1);
        Vector3[] before = Board.Tiles.Select(tile => tile.transform.position).ToArray();

        Assert.Contains("sound bzzbzz", session.Do(Board.Click(far), "wait 0.15"));
        Color orange = new Color(1f, 0.73f, 0f);
        // Tiles count as blinking when their green channel equals orange's 0.73.
        GameObject[] blinking = Board.Tiles.Where(tile => tile.GetComponent<SpriteRenderer>().color.g == orange.g).ToArray();
        Assert.NotEmpty(blinking);
        Assert.All(blinking, tile => Assert.Equal(0.64f, Vector3.Distance(tile.transform.position, slot), 3));
        session.Do("wait 1");
        // After the blink nothing has moved and the maze still has the turn.
        Assert.Equal(before, Board.Tiles.Select(tile => tile.transform.position).ToArray());
        Assert.True(Board.Controls.mazeTurn);
    }

    [Fact]
    public void ATileUnderScrewsNeverMoves()
    {
        Session session = new Session();
        // At difficulty 7 the mouse's tile carries screws, as the first test checks.
        session.Play(7);
        Vector3 corner = Mouse.transform.position;
        string after = session.Do(Board.Click(corner), "wait 1", "show");
        Assert.DoesNotContain("woodpop", after);
        Assert.True(Board.TileAt(corner).locked);
        Assert.Contains("turn maze", after);
    }

    [Fact]
    public void ArrowsShowTheOpenPathsAndOneMovesTheMouseOntoAPieceItEats()
    {
        // Seed 1 gives a layout whose mouse tile opens downward only.
        Session session = new Session(seed: 1);
        session.Play(modeB: true);
        // Clicking the mouse's tile slides it into the slot and starts the mouse turn.
        session.Do(Board.Click(Mouse.transform.position), "wait 1");
        TileValues tile = Board.TileAt(Mouse.transform.position);
        Vector3 down = Mouse.transform.position + new Vector3(0, -0.64f, 0);
        Assert.True(tile.pathDown && !tile.pathUp && !tile.pathLeft && !tile.pathRight);
        // Arrows at the parking place (5, 0, -1) are left out, so only the down arrow and Stay are
        // shown; they sit at z -1, in front of the board.
        Assert.Equal(new[] { "ArrowDown", "Stay" }, Board.Arrows().Keys.OrderBy(name => name));
        Assert.True(Board.Arrows()["ArrowDown"] == new Vector3(down.x, down.y, -1));
        Assert.True(Board.Arrows()["Stay"] == Mouse.transform.position + new Vector3(0, 0, -1));
        int pieces = GameObject.FindGameObjectsWithTag("CheesePiece").Length;

        Assert.Contains("sound woopwoop", session.Do(Board.Click(down), "wait 0.6"));
        Assert.True(Mouse.transform.position == down);
        Assert.Equal(pieces - 1, GameObject.FindGameObjectsWithTag("CheesePiece").Length);
        // After the move every arrow is back at its parking place.
        Assert.Empty(Board.Arrows());
    }

    [Fact]
    public void StayKeepsTheMouseAndAClickWithoutAnArrowBlinksTheArrows()
    {
        Session session = new Session(seed: 1);
        session.Play(modeB: true);
        session.Do(Board.Click(Mouse.transform.position), "wait 1");
        Vector3 mouse = Mouse.transform.position;

        // The cell to the right has no arrow, so the click buzzes; after 0.05 seconds the arrows
        // are opaque, and after 0.15 they are clear again, while the mouse keeps its turn.
        Assert.Contains("sound bzzbzz", session.Do(Board.Click(mouse + new Vector3(0.64f, 0, 0)), "wait 0.05"));
        Assert.All(Board.Arrows().Keys, name => Assert.Equal(Color.white.a, Session.Named(name).GetComponent<SpriteRenderer>().color.a));
        session.Do("wait 0.1");
        Assert.All(Board.Arrows().Keys, name => Assert.Equal(Color.clear.a, Session.Named(name).GetComponent<SpriteRenderer>().color.a));
        Assert.True(Board.Controls.mouseTurn);

        // Clicking the mouse's own cell, where Stay sits, ends its turn without moving it.
        Assert.Contains("sound stay", session.Do("wait 0.5", Board.Click(mouse)));
        Assert.False(Board.Controls.mouseTurn);
        Assert.Contains("turn maze", session.Do("wait 2", "show"));
        Assert.True(Mouse.transform.position == mouse);
    }

    [Fact]
    public void AMouseWithNoOpenPathPassesItsTurnAtOnce()
    {
        // Seed 3 gives a mouse tile with no open path, so no arrows appear and the mouse turn is
        // skipped.
        Session session = new Session(seed: 3);
        session.Play(modeB: true);
        string after = session.Do(Board.Click(Mouse.transform.position), "wait 0.85", "show");
        Assert.Contains("arrows none", after);
        Assert.DoesNotContain("turn mouse", after);
        Assert.Contains("turn maze", session.Do("wait 2", "show"));
    }

    [Fact]
    public void CatsTakeTheirStepsAfterTheMouseThenTheMazeTurnComesBack()
    {
        Session session = new Session(seed: 1);
        session.Play(6);
        session.Do(Board.Click(Mouse.transform.position), "wait 1");
        Vector3 mouse = Mouse.transform.position;
        Vector3[] before = CatNames.Select(name => Session.Named(name).transform.position).ToArray();

        string turn = session.Do(Board.Click(mouse), "wait 2", "show");
        Assert.Contains("sound catstep", turn);
        Assert.Contains("turn maze", turn);
        Vector3[] after = CatNames.Select(name => Session.Named(name).transform.position).ToArray();
        // Fraidy ends farther from the mouse and Kitty nearer; the first four cats each move
        // exactly one cell, Dizzy does not land on cheese, and Lazzy stays put.
        Assert.True(Vector3.Distance(after[0], mouse) > Vector3.Distance(before[0], mouse));
        Assert.True(Vector3.Distance(after[1], mouse) < Vector3.Distance(before[1], mouse));
        for (int i = 0; i < 4; i++) Assert.Equal(0.64f, Vector3.Distance(before[i], after[i]), 3);
        Assert.False(Board.TileAt(after[3]).cheese);
        Assert.True(after[4] == before[4]);
    }

    [Fact]
    public void DizzyNeverStepsOntoTheCheeseTile()
    {
        Session session = new Session(seed: 1);
        session.Play(6);
        GameObject dizzy = Session.Named("Dizzy");
        Vector3 cheese = Session.Named("Cheese").transform.position;
        Vector3 beside = cheese + new Vector3(0, 0.64f, 0);
        TileValues besideTile = Board.TileAt(beside);
        // The tile above the cheese is left open only downward and the cheese tile opens upward,
        // so Dizzy's only way out of that tile leads onto the cheese.
        besideTile.up = besideTile.left = besideTile.right = besideTile.pathUp = besideTile.pathLeft = besideTile.pathRight = false;
        besideTile.down = true;
        Board.TileAt(cheese).up = true;
        dizzy.transform.position = beside;
        session.Do(Board.Click(Mouse.transform.position), "wait 1");
        // pathDown being true shows the path to the cheese is seen, yet the step is not taken.
        Assert.True(dizzy.GetComponent<DizzyScript>().pathDown);

        session.Do(Board.Click(Mouse.transform.position), "wait 2");
        Assert.False(dizzy.transform.position == cheese);
    }

    /// <summary>The cell that the first arrow other than Stay points at.</summary>
    static Vector3 OneStep()
    {
        // Arrows sit at z -1, so the z is dropped to get the board cell.
        Vector3 arrow = Board.Arrows().First(shown => shown.Key != "Stay").Value;
        return new Vector3(arrow.x, arrow.y, 0);
    }

    /// <summary>Puts the cheese, or the last cheese piece, where the mouse's one arrow points.</summary>
    static string WinRound(Session session, bool modeB)
    {
        // Relies on seed 1, where the mouse has one arrow besides Stay: in mode B every piece but
        // the one at the target is destroyed, and in mode A the cheese is moved onto the target.
        session.Do(Board.Click(Mouse.transform.position), "wait 1");
        Vector3 target = OneStep();
        if (modeB)
            foreach (GameObject piece in GameObject.FindGameObjectsWithTag("CheesePiece"))
                if (piece.transform.position != target) UnityEngine.Object.Destroy(piece);
        if (!modeB) Session.Named("Cheese").transform.position = target;
        return session.Do(Board.Click(target), "wait 0.6", "show");
    }

    [Theory]
    [InlineData(false, "YouWinA")]
    [InlineData(true, "YouWinB")]
    public void ReachingTheCheeseOrEatingTheLastPieceWins(bool modeB, string banner)
    {
        Session session = new Session(seed: 1);
        session.Play(4, modeB);
        string won = WinRound(session, modeB);
        Assert.Contains("sound fim", won);
        Assert.Contains("mouse plays victory", won);
        Assert.Contains("turn over", won);
        // The iris ends within half a cell of the mouse.
        Assert.InRange(Vector3.Distance(Session.Named("Iris").transform.position, Mouse.transform.position), 0, 0.32f);
        // The scene change comes after 0.6 plus 0.7 seconds but by a further 0.5, and exactly one
        // banner line, starting with "<", is shown.
        Assert.DoesNotContain("scene 2", session.Do("wait 0.7"));

        string result = session.Do("wait 0.5", "show");
        Assert.Contains("scene 2", result);
        Assert.Contains("WinLoseText: yOu\\nWiN!", result);
        Assert.Contains("sound win", result);
        Assert.Equal(new[] { "<" + banner + ">" }, result.Split('\n').Where(line => line.StartsWith("<")).ToArray());
    }

    [Fact]
    public void ALossToACatAfterAWonRoundShowsYouLose()
    {
        Session session = new Session(seed: 1);
        session.Play(4);
        WinRound(session, false);
        // The assertion checks that GameValues.win reads false before the loss below.
        session.Do("wait 1.2", "press Yes", "wait 0.1");
        Assert.True(GameValues.win == false);

        session.Do(Board.Click(Mouse.transform.position), "wait 1");
        GameObject kitty = Session.Named("Kitty");
        // Kitty is put on the mouse's one step, and clicking the mouse's cell passes the turn so
        // Kitty lands on the mouse; Fraidy is then disabled.
        kitty.transform.position = OneStep();
        string caught = session.Do(Board.Click(Mouse.transform.position), "wait 1.3", "show");
        Assert.Contains("turn over", caught);
        Assert.True(kitty.transform.position == Mouse.transform.position);
        Assert.False(Session.Named("Fraidy").GetComponent<FraidyScript>().enabled);

        string result = session.Do("wait 1.2", "show");
        Assert.Contains("scene 2", result);
        Assert.Contains("WinLoseText: yOu\\nLoSe!", result);
        Assert.Equal(new[] { "<YouLose>" }, result.Split('\n').Where(line => line.StartsWith("<")).ToArray());
    }

    [Fact]
    public void LazzyPouncesOnAMouseBesideItsOpenSide()
    {
        Session session = new Session(seed: 1);
        session.Play(4);
        session.Do(Board.Click(Mouse.transform.position), "wait 1");
        GameObject lazzy = Session.Named("Lazzy");
        // Lazzy is put beside the mouse, and it pounces within 0.5 seconds with no click.
        lazzy.transform.position = OneStep();

        string pounce = session.Do("wait 0.5", "show");
        Assert.Contains("sound meow", pounce);
        Assert.Contains("turn over", pounce);
        Assert.True(lazzy.transform.position == Mouse.transform.position);
        Assert.Contains("scene 2", session.Do("wait 1"));
        Assert.False(GameValues.win);
    }

    [Fact]
    public void KeysCloseAndOpenTheIrisByHand()
    {
        Session session = new Session();
        session.Play();
        Transform iris = Session.Named("Iris").transform;
        // Key d opens the iris: half scale after 0.5 seconds and full after 1.1, centred on the
        // camera. Key c closes it the same way and then loads scene 2.
        session.Do("key d", "wait 0.5");
        Assert.InRange(iris.localScale.x, 0.4f, 0.6f);
        session.Do("wait 0.6");
        Assert.Equal(1, iris.localScale.x);
        Assert.Equal(0, Vector2.Distance(iris.position, Camera.main.transform.position), 3);

        session.Do("key c", "wait 0.5");
        Assert.InRange(iris.localScale.x, 0.4f, 0.6f);
        Assert.Contains("scene 2", session.Do("wait 0.6"));
    }
}
