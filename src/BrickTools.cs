using UnityEngine;

/// <summary>
/// The map text's chars: a building char, 'A' + intID - 1 (A..K wall_01..11, L..S the towers,
/// T base_01, U collector_01), then one column/row char pair per brick, "0".."9","a".."j" for the
/// 20 cells of the board. Cells are 1 unit, the board is centred on the origin in x/z (column 0 at
/// x -9.5, row 0 at z -9.5, nearest the paddle) and bricks stand at y 0.5.
/// </summary>
public static class BrickTools
{
	private static readonly string[] ids = { "wall_01", "wall_02", "wall_03", "wall_04", "wall_05", "wall_06", "wall_07", "wall_08", "wall_09", "wall_10", "wall_11",
		"tower_magic_01", "tower_magic_02", "tower_heal_01", "tower_heal_02", "tower_item_01", "tower_item_02", "tower_speed_01", "tower_speed_02", "base_01", "collector_01" };
	public const string Cells = "0123456789abcdefghij";

	public static string GetBrickId(char c)
	{
		return ids[c - 'A'];
	}

	public static char GetBrickChar(string id)
	{
		return (char)('A' + System.Array.IndexOf(ids, id));
	}

	public static Vector3 GetBrickPos(char col, char row)
	{
		return new Vector3(Cells.IndexOf(col) - 9.5f, 0.5f, Cells.IndexOf(row) - 9.5f);
	}

	/// <summary>
	/// The column and row chars of the cell a board point lies in (the lower one on an edge); null
	/// off the board.
	/// </summary>
	public static string GetCell(Vector3 p)
	{
		int col = Mathf.Max(0, Mathf.CeilToInt(p.x + 9f)), row = Mathf.Max(0, Mathf.CeilToInt(p.z + 9f));
		if (col > p.x + 10f || row > p.z + 10f || col >= Cells.Length || row >= Cells.Length)
			return null;
		return "" + Cells[col] + Cells[row];
	}
}
