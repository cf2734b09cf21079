/*
 * Maps board cells to world positions and to the click commands the session takes, and finds tiles
 * and arrows there, so tests can drive and check the board.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Reads the game scene's board: cells, tiles and the objects standing on them.</summary>
static class Board
{
    public static Controls Controls => Camera.main.GetComponent<Controls>();

    /// <summary>
    /// Cells are 0.64 apart, going right and down from (0.32, 2.24): Cell(1, 2) is (0.96, 0.96).
    /// </summary>
    public static Vector3 Cell(int col, int row) => new Vector3(0.32f + 0.64f * col, 2.24f - 0.64f * row, 0);

    /// <summary>
    /// Inverts Cell with rounding, so Click(Cell(1, 2)) gives "click 1 2".
    /// </summary>
    public static string Click(Vector3 position)
        => "click " + (int)Math.Round((position.x - 0.32f) / 0.64f) + " " + (int)Math.Round((2.24f - position.y) / 0.64f);

    public static GameObject[] Tiles => GameObject.FindGameObjectsWithTag("Tile");

    /// <summary>
    /// Throws if two tiles stand at one position; == here is approximate.
    /// </summary>
    public static TileValues TileAt(Vector3 position)
        => Tiles.Select(tile => tile.GetComponent<TileValues>()).SingleOrDefault(tile => tile.transform.position == position);

    public static bool OnBoard(GameObject go)
    {
        Vector3 p = go.transform.position;
        return p.x > 0 && p.x < 2.56f && p.y > -1.28f && p.y < 2.56f;
    }

    /// <summary>The arrows out of their parking place, by name.</summary>
    public static Dictionary<string, Vector3> Arrows()
        => GameObject.FindGameObjectsWithTag("Arrow").Where(arrow => arrow.transform.position != new Vector3(5, 0, -1))
            .ToDictionary(arrow => arrow.name, arrow => arrow.transform.position);
}
