using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board of a battle: a grid of squares two units apart (x from 0 to 2·(width−1), y likewise),
/// its walls from the map table, and the moves between squares.
/// </summary>
public static class Board
{
    public const int Step = 2;

    public static TMap Map;
    private static readonly HashSet<int> walls = new HashSet<int>();

    public static void SetMap(int mapId)
    {
        Map = Singleton<TMapManager>.Instance.GetItem(mapId, true);
        walls.Clear();
        if (!string.IsNullOrEmpty(Map.walls))
            foreach (string w in Map.walls.Split('|'))
            {
                string[] xy = w.Split('_');
                walls.Add(Key(int.Parse(xy[0]), int.Parse(xy[1])));
            }
    }

    private static int Key(int x, int y)
    {
        return x * 100 + y;
    }

    public static bool Inside(int x, int y)
    {
        return x >= 0 && y >= 0 && x <= Step * (Map.width - 1) && y <= Step * (Map.height - 1);
    }

    public static bool IsWall(int x, int y)
    {
        return walls.Contains(Key(x, y));
    }

    /// <summary>The square next to (x, y) in direction d.</summary>
    public static void Next(int x, int y, int d, out int nx, out int ny)
    {
        nx = x;
        ny = y;
        switch ((WorldDiretion)d)
        {
            case WorldDiretion.up: ny += Step; break;
            case WorldDiretion.down: ny -= Step; break;
            case WorldDiretion.left: nx -= Step; break;
            case WorldDiretion.right: nx += Step; break;
        }
    }

    /// <summary>
    /// True when step squares ahead of (x, y) in direction d are on the board and not walls; with
    /// blockByUnits, also free of guards and items (types 201 to 399).
    /// </summary>
    public static bool CanMoveFowrd(int x, int y, int d, bool blockByUnits, int step)
    {
        for (int i = 0; i < step; i++)
        {
            Next(x, y, d, out x, out y);
            if (!Inside(x, y) || IsWall(x, y))
                return false;
            if (blockByUnits)
                foreach (UnitsData u in DataManager.instant.currentUnitsData.Values)
                    if (u.type > 200 && u.type < 400 && u.x == x && u.y == y)
                        return false;
        }
        return true;
    }

    /// <summary>
    /// The square under a point of the screen: the board is drawn from (200, 150), a square 100
    /// pixels wide; the row under it (y = −2) is the rest bar of the guards not placed.
    /// </summary>
    public static void ScreenSquare(Vector3 p, out int x, out int y)
    {
        x = Step * Mathf.RoundToInt((p.x - 200) / 100);
        y = Step * Mathf.RoundToInt((p.y - 150) / 100);
    }

    /// <summary>Where a square is in the world: the board lies on the ground (x, z).</summary>
    public static Vector3 World(int x, int y)
    {
        return new Vector3(x, 0, y);
    }
}
