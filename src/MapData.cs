/*
 * Serializable records for a saved level: its name, its grid size and one entry per brick. Each
 * brick's position, rotation and scale are kept as text that ParseVec3 and ParseVec4 read back.
 */
using UnityEngine;
using LitJson;
[System.Serializable]
public class MapData
{
	public string LevelName;
	// map
	public MapSize Size;
	// bricks
	public MapBrickInfo[] BrickList;
}
[System.Serializable]
public class MapSize
{
	public int Width;
	
	public int Height;
	
	public MapSize()
	{
		
	}
	
	public MapSize(int w, int h)
	{
		Width = w;
		Height = h;
	}
}
[System.Serializable]
public class MapBrickInfo
{
	public string BrickID;
	//position of every brick
	public string Position;
	//rotation of every brick
	public string Rotation;
	
	public string LocalScale;	
}
