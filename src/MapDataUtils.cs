/*
 * Static helpers that save and load levels and keep the scene in step with a map's size.
 * SaveMapWithGM gathers the GridMap size and every Brick into MapData and writes it as JSON under
 * the Resources folder. LoadMapWithGM instead takes map text from the current scene parameter and
 * spawns bricks under the "Bricks" object. HandleMapSize resizes the walls and moves the camera
 * and deadline for a size, and both loading and ClearAllBricks call it. FormatAllBricks snaps
 * bricks through fixedFloat.
 */
using UnityEngine;
using LitJson;

public class MapDataUtils
{
	public static string SavePath = "Data/";
	public static string fileSuffix = ".txt";
	public static int DefaultMapSize = 16;
	
	public static void SaveMapWithGM(GameManager gm)
	{
		if(gm == null)
		{
			return;
		}
		//记录地图信息
		MapData md = new MapData();
		md.LevelName = gm.LevelName;
		// With no GridMap in the scene, the size falls back to 16 by 16.
		GridMap gp = Object.FindObjectOfType(typeof(GridMap)) as GridMap;
		if(gp)
		{
			md.Size = new MapSize(gp.m_mapWidth, gp.m_mapHeight);
		}
		else
		{
			md.Size = new MapSize(DefaultMapSize, DefaultMapSize);
		}
		Brick[] bricks = Object.FindObjectsOfType(typeof(Brick)) as Brick[];
		md.BrickList = new MapBrickInfo[bricks.Length];
		for(int i = 0; i < bricks.Length; i++)
		{
			Brick brick = bricks[i];
			Vector3 finalScale = brick.gameObject.transform.localScale;
			// GridMap.Start scales its transform by width/10 and height/10, so the saved scale of
			// a child brick includes that factor: width 20 doubles its x.
			if(gp && brick.transform.parent == gp.transform)
			{
				finalScale.x *= gp.m_mapWidth / 10f;
				finalScale.z *= gp.m_mapHeight / 10f;
			}
			
			MapBrickInfo mapBrickInfo = new MapBrickInfo();
			mapBrickInfo.BrickID = brick.BuildingID;
			// Stored as ToString text with every digit of a float ("G9"), in the "(x, y, z)" or
			// "(x, y, z, w)" form that ParseVec3 and ParseVec4 read.
			mapBrickInfo.Position = brick.gameObject.transform.position.ToString("G9");
			mapBrickInfo.Rotation = brick.gameObject.transform.rotation.ToString("G9");
			mapBrickInfo.LocalScale = finalScale.ToString("G9");
			md.BrickList[i] = mapBrickInfo;
		}
		// An empty LevelName saves as defaultLevel.txt. Level "Level1" is written to
		// dataPath/Resources/Data/Level1.txt.
		string levelName = "defaultLevel" + fileSuffix;
		if(gm.LevelName.CompareTo(string.Empty) != 0)
		{
			Debug.Log(gm.LevelName);
			levelName = gm.LevelName + fileSuffix;
		}
		
		string appDir = Application.dataPath;
		string fullPath = appDir + "/Resources/" + SavePath + levelName;
		SaveJson<MapData>.SaveToJsonFile(md, fullPath);
	}
	
	public static void LoadMapWithGM(GameManager gm)
	{
		GameObject bricks = GameObject.Find("Bricks");
		if(gm == null || bricks == null)
		{
			return;
		}
		
		string fileText = null;
		
		// The map text comes from the scene manager's parameter for the current scene, not from a
		// file. "ScanMap" and any other level type leave it null, so nothing is loaded.
		jalriNor.Unity.Scenes.ISceneParam sceneParam =  jalriNor.Cs.Singleton<jalriNor.Unity.Scenes.SceneManager>.Instance.GetSceneParam(jalriNor.Cs.Singleton<jalriNor.Unity.Scenes.SceneManager>.Instance.GetCurrentSceneName());
		MySceneParam mySceneParam = sceneParam as MySceneParam;
		if(mySceneParam != null)
		{
			switch (mySceneParam.LevelParam) 
			{
			case "LocalMap":
				jalriNor.Excel.LocalMap localMap = mySceneParam.Obj as jalriNor.Excel.LocalMap;
				fileText = localMap.content;
				break;
			case "ChallengeMap":
				jalriNor.Excel.ChallengeInfo challengeInfo = mySceneParam.Obj as jalriNor.Excel.ChallengeInfo;
				fileText = challengeInfo.map_info;
				break;
			case "ScanMap":
				break;
			}
		}
		
		// The text must start with the 11-character tag "ArkanoidMap"; the rest is a JSON array of
		// objects with x, y, z and id fields.
		if (fileText != null && fileText.Length >= 11 && fileText.Substring(0, 11).Equals("ArkanoidMap"))
		{
			// Loaded maps are always laid out at 20 by 20.
			HandleMapSize(20, 20);
			string text = fileText.Substring(11);
			JsonData data = JsonMapper.ToObject(text);
			for(int i = 0; i < data.Count; i++)
			{
				float posX = float.Parse(data[i]["x"].ToString());
				float posY = float.Parse(data[i]["y"].ToString());
				float posZ = float.Parse(data[i]["z"].ToString());
				Vector3 position = new Vector3(posX, posY, posZ);
				string buildingID = data[i]["id"].ToString();
				GameObject brickPrefab = gm.GetPrefabWithBuildingID(buildingID);
				// Ids with no prefab are skipped. Other bricks keep identity rotation and become
				// children of "Bricks".
				if(brickPrefab != null)
				{
					GameObject brick = Object.Instantiate(brickPrefab, position, Quaternion.identity) as GameObject;
					brick.transform.parent = bricks.transform;
				}
			}
		}
	}
	
	public static void ClearAllBricks()
	{
		Brick[] bricks = Object.FindObjectsOfType(typeof(Brick)) as Brick[];
		for(int i = 0; i < bricks.Length; i++)
		{
			GameObject go = bricks[i].gameObject;
			NGUITools.DestroyImmediate(go);
		}
		
		// Clearing also resets the layout to the default 16 by 16.
		HandleMapSize(DefaultMapSize, DefaultMapSize);
	}

	public static float fixedFloat(float x, int size)
	{
		// Odd sizes land on half units and even sizes on whole units. With x 2.3, size 1 gives 2.5
		// and size 2 gives 2; with x 2.6, size 2 gives 3.
		if(( size & 1 ) != 0)
		{
			return x < Mathf.Floor(x) ? Mathf.Floor(x) - 0.5f : Mathf.Floor(x) + 0.5f;
		}
		else
		{
			return x - Mathf.Floor(x) < 0.5f ? Mathf.Floor(x) : Mathf.Floor(x) + 1.0f;
		}
	}

	public static void FormatAllBricks()
	{
		GridMap gp = Object.FindObjectOfType(typeof(GridMap)) as GridMap;
		if(gp == null)
		{
			return;
		}
		
		// Both operands are ints, so width 20 gives scale 1 and width 32 gives 2.
		float scale = gp.m_mapWidth / DefaultMapSize;
		
		Brick[] bricks = Object.FindObjectsOfType(typeof(Brick)) as Brick[];
		for(int i = 0; i < bricks.Length; i++)
		{
			GameObject go = bricks[i].gameObject;
			int size=(int)go.GetComponent<BoxCollider>().size.x;
			float posX = scale * fixedFloat(go.transform.position.x * scale, size);
			float posY = 0.5f;
			float posZ = scale * fixedFloat(go.transform.position.z * scale, size);
			go.transform.position = new Vector3(posX, posY, posZ);
		}
	}
	
	public static float HandleMapSize(int width, int height)
	{
		float mapSizeFixed = 16;
		GameObject walls = GameObject.Find("Walls");
		GameObject wallAll = walls.gameObject.transform.FindChild("Wall_all").gameObject;
		if(wallAll)
		{
			// Wall_all's scale uses width on both x and z: width 20 gives scale 1.
			wallAll.transform.localScale = new Vector3(width/ 20f, 1, width/ 20f);
		}
	
		float maxHeight = 24;
		// Height maps to a 0..1 factor over 16..24. Height 20 gives 0.5, which moves the camera
		// halfway, to (0, 32.75, -27.25), and the deadline to z -28.5. Vector3.Lerp clamps the
		// factor to 0..1, while the deadline formula does not.
		float offsetHeight = 1f * (height - DefaultMapSize) / (maxHeight - DefaultMapSize);
		
		Vector3 cameraOriginalPos = new Vector3(0f, 26.5f, -22f);
		Vector3 cameraMaxPos = new Vector3(0f, 39f, -32.5f);
		Camera.main.transform.position = Vector3.Lerp(cameraOriginalPos, cameraMaxPos, offsetHeight);
	
		float paddleOriginalZ = -17f;
		float paddleMaxZ = -25f;
		Paddle paddle = Object.FindObjectOfType(typeof(Paddle)) as Paddle;
		if(paddle != null)
		{
			Vector3 temp = paddle.transform.position;
			float posZ = -19f;
			paddle.transform.position = new Vector3(temp.x, temp.y, posZ);
		}
		
		float deadlineOriginalZ = -24.5f;
		float deadlineMaxZ = -32.5f;
		Deadline deadLine = Object.FindObjectOfType(typeof(Deadline)) as Deadline;
		if(deadLine)
		{
			Vector3 temp = deadLine.transform.position;
			float posZ = deadlineOriginalZ + offsetHeight * (deadlineMaxZ - deadlineOriginalZ);
			deadLine.transform.position = new Vector3(temp.x, temp.y, posZ);
		}
		
		GameObject operating = GameObject.Find("Operating");
		operating.transform.localScale = new Vector3(mapSizeFixed, 1, 2.2f);
		return mapSizeFixed;
	}
	
	public static Vector3 ParseVec3(string vecString)
	{
		// (x, y, z)
		vecString = vecString.Replace("(", string.Empty).Replace(")", string.Empty);
		// "(1, 2, 3)" becomes "1", " 2" and " 3"; float.Parse accepts the leading spaces.
		string[] vecStrs = vecString.Split(',');
		Vector3 vec = new Vector3(float.Parse(vecStrs[0]), float.Parse(vecStrs[1]), float.Parse(vecStrs[2]));
		return vec;
	}
	
	public static Vector4 ParseVec4(string vecString)
	{
		// (x, y, z, w)
		vecString = vecString.Replace("(", string.Empty).Replace(")", string.Empty);
		string[] vecStrs = vecString.Split(',');
		// Four parts are read, in the x, y, z, w order that a Quaternion's ToString writes.
		Vector4 vec = new Vector4(float.Parse(vecStrs[0]), float.Parse(vecStrs[1]), float.Parse(vecStrs[2]), float.Parse(vecStrs[3]));
		return vec;
	}

	public static Vector3 RotatePosition(Vector3 position, int attackDir)
	{
		Vector3 vec3 = position;
		// Directions 0 to 3 turn the point by 0, 90, 180 or 270 degrees about the Y axis, so (1,
		// 0, 0) with direction 1 becomes (0, 0, -1). Any other value returns the point unchanged.
		switch (attackDir)
		{
		case 0:
			vec3 = Quaternion.AngleAxis(0, Vector3.up) * position;
			break;
		case 1:
			vec3 = Quaternion.AngleAxis(90, Vector3.up) * position;
			break;
		case 2:
			vec3 = Quaternion.AngleAxis(180, Vector3.up) * position;
			break;
		case 3:
			vec3 = Quaternion.AngleAxis(270, Vector3.up) * position;
			break;
		default:
			break;
		}
		return vec3;
		
	}

}
