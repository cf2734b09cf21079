/*
 * Checks how tiles derive their path flags from neighbours 0.64 away and from Cat objects, and
 * their locked flag from Screws, each after one or two frames.
 */
using UnityEngine;
using Xunit;

public class TileValuesTests
{
    [Fact]
    public void FacingOpenSidesSeeEachOtherUnlessACatStandsOnTheNeighbour()
    {
        TileValues left = null, right = null;
        Scene.Build(() => { left = Scene.Tile(0.32f, 0.32f, "r"); right = Scene.Tile(0.96f, 0.32f, "l"); });
        Scene.Run(1 / 60f);
        Assert.True(left.pathRight);
        Assert.True(right.pathLeft);

        // A cat on the right tile closes the left tile's path into it, while the right tile's path
        // back stays open.
        GameObject cat = Scene.Box("Cat", 0.96f, 0.32f, 0.2f);
        Scene.Run(1 / 60f);
        Assert.False(left.pathRight);
        Assert.True(right.pathLeft);

        cat.transform.position = new Vector3(0.96f, 0.96f, 0);
        Scene.Run(2 / 60f);
        Assert.True(left.pathRight);
    }

    [Fact]
    public void AClosedFacingSideOrAMissingNeighbourGivesNoPath()
    {
        TileValues open = null, closed = null, edge = null;
        Scene.Build(() =>
        {
            open = Scene.Tile(0.32f, 0.32f, "ud");
            closed = Scene.Tile(0.32f, 0.96f, "l");
            edge = Scene.Tile(0.32f, -0.32f, "d");
        });
        // The flags are set true first so the frame is seen to clear them: open's up side faces a
        // tile whose down side is closed, its down side faces edge's closed up side, and edge has
        // no tile below.
        open.pathUp = open.pathDown = edge.pathDown = true;
        Scene.Run(1 / 60f);
        Assert.False(open.pathUp);
        Assert.False(open.pathDown);
        Assert.False(edge.pathDown);
    }

    [Fact]
    public void ATileUnderScrewsBecomesLockedAndStaysLocked()
    {
        TileValues screwed = null, free = null;
        GameObject screws = null;
        Scene.Build(() =>
        {
            screwed = Scene.Tile(0.32f, 0.32f, "udlr");
            free = Scene.Tile(0.96f, 0.32f, "udlr");
            screws = Scene.Box("Screws", 0.32f, 0.32f, 0.2f);
        });
        Scene.Run(1 / 60f);
        Assert.True(screwed.locked);
        Assert.False(free.locked);

        // Moving the screws away leaves the lock in place.
        screws.transform.position = new Vector3(5, 5, 0);
        Scene.Run(1 / 60f);
        Assert.True(screwed.locked);
    }
}
