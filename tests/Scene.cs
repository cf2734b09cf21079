/*
 * Builds scenes by registering a builder as scene 99 and loading it at once, and advances time in
 * fixed 1/60 s frames; Box and Tile make tagged objects with square 2D colliders.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a scene of hand-made objects on the engine stand-in and runs its frames.</summary>
static class Scene
{
    public static StringWriter Build(Action build)
    {
        // Output goes to a fresh writer, returned so the caller can read what the built scene
        // prints.
        StringWriter output = new StringWriter();
        Engine.Output = output;
        Engine.RegisterScene(99, build);
        Engine.LoadScene(99);
        return output;
    }

    public static void Run(float seconds)
    {
        // Time is rounded to whole frames: 0.6 s runs 36 frames and 3/60 runs 3.
        for (int frames = (int)Math.Round(seconds * 60); frames > 0; frames--) Engine.Frame(1 / 60f);
    }

    public static GameObject Box(string tag, float x, float y, float size)
    {
        GameObject go = new GameObject { name = tag, tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return go;
    }

    public static TileValues Tile(float x, float y, string sides)
    {
        GameObject go = Box("Tile", x, y, 0.64f);
        go.layer = 10;
        TileValues tile = go.AddComponent<TileValues>();
        // Each of the letters u, d, l and r opens that side, so "ud" opens up and down only.
        tile.up = sides.Contains('u');
        tile.down = sides.Contains('d');
        tile.left = sides.Contains('l');
        tile.right = sides.Contains('r');
        return tile;
    }
}
