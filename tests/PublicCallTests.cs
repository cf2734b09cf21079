/*
 * Calls public methods of game components directly: BorderDistance's pixel distances,
 * CatScript.catMove, LazzyScript's pounce and TitleScreen.PlayButton. The first two build a small
 * scene with Scene.Build and advance it with Scene.Run, while the last two drive a full Session
 * and read what its commands print.
 */
using UnityEngine;
using Xunit;

/// <summary>Public calls that no scene holds, each through its real class.</summary>
public class PublicCallTests
{
    [Fact]
    public void BorderDistanceGivesTheNearerEdgeInPixels()
    {
        BorderDistance probe = null;
        Scene.Build(() =>
        {
            GameObject camera = new GameObject { tag = "MainCamera" };
            camera.transform.position = new Vector3(0, 0, -10);
            // A half-height of 2.56 units shows 5.12 units over 1920 pixels, which is 375 pixels a
            // unit, and the camera at the origin puts pixel (540, 960) at world zero.
            camera.AddComponent<Camera>().orthographicSize = 2.56f;
            probe = new GameObject().AddComponent<BorderDistance>();
        });
        // 375 pixels a unit on a 1080 x 1920 screen: 100 px from the left, 120 px from the top.
        probe.transform.position = new Vector3((100 - 540) / 375f, (1800 - 960) / 375f, 0);
        // Each distance is the smaller of the two edges: horizontally 100 against 980, vertically
        // 120 against 1800.
        Assert.Equal(100, probe.distanceX(probe.gameObject), 2);
        Assert.Equal(120, probe.distanceY(probe.gameObject), 2);

        // Now the right and bottom edges are nearer: 1080 − 1000 gives 80, and 300 from the bottom
        // beats 1620 from the top.
        probe.transform.position = new Vector3((1000 - 540) / 375f, (300 - 960) / 375f, 0);
        Assert.Equal(80, probe.distanceX(probe.gameObject), 2);
        Assert.Equal(300, probe.distanceY(probe.gameObject), 2);
    }

    [Fact]
    public void CatMoveStepsOneTileAlongTheOpenPathOfItsTile()
    {
        CatScript cat = null;
        Scene.Build(() =>
        {
            Scene.Tile(0, 0, "u");
            Scene.Tile(0, 0.64f, "d");
            cat = Scene.Box("Cat", 0, 0, 0.2f).AddComponent<CatScript>();
        });
        Scene.Run(3 / 60f);
        Assert.True(cat.pathUp && !cat.pathDown && !cat.pathLeft && !cat.pathRight);

        // Up to 20 calls are allowed, each followed by 0.6 s for the move to play out, and the
        // loop stops once the cat leaves the origin.
        for (int tries = 0; tries < 20 && cat.transform.position == Vector3.zero; tries++)
        {
            cat.catMove();
            Scene.Run(0.6f);
        }
        Assert.True(cat.transform.position == new Vector3(0, 0.64f, 0));
    }

    [Fact]
    public void LazzyScriptPouncesOnAnAdjacentMouseAndLosesTheRound()
    {
        Session session = new Session(seed: 1);
        session.Play();
        GameObject mouse = Board.Controls.mouse;
        session.Do(Board.Click(mouse.transform.position), "wait 1");
        Vector3 arrow = Board.Arrows()["ArrowDown"];
        GameObject lazzy = new GameObject { name = "OtherLazzy" };
        lazzy.transform.position = new Vector3(arrow.x, arrow.y, 0);
        lazzy.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        LazzyScript script = lazzy.AddComponent<LazzyScript>();
        script.mouse = mouse;
        script.audioSource = lazzy.AddComponent<AudioSource>();
        script.meowaudio = new AudioClip("meow", 0.6f);
        // win starts true so that the assertion below shows the pounce clears it.
        GameValues.win = true;

        string pounce = session.Do("wait 0.5", "show");
        Assert.Contains("sound meow", pounce);
        Assert.Contains("turn over", pounce);
        Assert.True(lazzy.transform.position == mouse.transform.position);
        Assert.False(GameValues.win);
        Assert.Contains("scene 2", session.Do("wait 1"));
    }

    [Fact]
    public void PlayButtonLoadsTheGame()
    {
        Session session = new Session();
        session.Do("press Start");
        Game.Find<TitleScreen>().PlayButton();
        Assert.Contains("scene 1", session.Do("wait 0.1"));
    }
}
