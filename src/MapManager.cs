using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.Unity.Scenes;

/// <summary>
/// The map editor's board. A tap on it (mouse or touch, while the 3D view takes input) places the
/// selected building on the tapped cell, one per cell, or removes the cell's building in delete
/// mode. SaveMap stores the board as a local map in the text GameManager.InitBricks plays.
/// </summary>
public class MapManager : MonoBehaviour
{
	public static MapManager instance;

	/// <summary>
	/// When set, clicking a building tile places it at once on the first free cell.
	/// </summary>
	public bool UseDefault;

	public bool DeleteMode { get; set; }

	/// <summary>
	/// The building a tap places; "" for none.
	/// </summary>
	public string CurBuildingId { get; set; }

	// Placed bricks by cell: its column char then its row char. Each brick is named after its
	// building id.
	private SortedDictionary<string, GameObject> _bricks = new SortedDictionary<string, GameObject>(StringComparer.Ordinal);
	private BrickPrefabs _prefabs;
	// The local map being edited; null for a new map until it is first saved.
	private LocalMap _map;
	private bool _enable3D = true;
	private bool _tapping;
	private Vector3 _downPos;

	void Awake()
	{
		instance = this;
		CurBuildingId = string.Empty;
	}

	/// <summary>
	/// The "MapEditor" scene parameter "LocalMap" (with the row as Obj) edits that map; any other
	/// starts a new one.
	/// </summary>
	void Start()
	{
		_prefabs = FindObjectOfType(typeof(BrickPrefabs)) as BrickPrefabs;
		MySceneParam param = Singleton<SceneManager>.Instance.GetSceneParam("MapEditor") as MySceneParam;
		if (param != null && param.LevelParam == "LocalMap")
		{
			_map = param.Obj as LocalMap;
			string[] fields = _map.content.Split(',');
			for (int i = 3; i < fields.Length; i++)
			{
				for (int j = 1; j + 1 < fields[i].Length; j += 2)
				{
					Place(BrickTools.GetBrickId(fields[i][0]), fields[i].Substring(j, 2));
				}
			}
		}
	}

	/// <summary>
	/// A tap is a press and release that barely moves, with the 3D view taking input throughout.
	/// </summary>
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			_tapping = _enable3D;
			_downPos = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0) && _tapping && Vector3.Distance(_downPos, Input.mousePosition) < 10)
		{
			_tapping = false;
			RaycastHit hit;
			string cell = null;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
			{
				cell = BrickTools.GetCell(hit.point);
			}
			if (cell == null)
				return;
			if (DeleteMode)
			{
				Remove(cell);
			}
			else if (CurBuildingId != string.Empty)
			{
				Place(CurBuildingId, cell);
			}
		}
	}

	private void Place(string id, string cell)
	{
		GameObject prefab = _prefabs.GetBrickPrefab(id);
		if (_bricks.ContainsKey(cell) || !prefab)
			return;
		GameObject go = Instantiate(prefab, BrickTools.GetBrickPos(cell[0], cell[1]), Quaternion.identity) as GameObject;
		go.name = id;
		go.transform.parent = transform;
		_bricks[cell] = go;
	}

	private void Remove(string cell)
	{
		GameObject go;
		if (_bricks.TryGetValue(cell, out go))
		{
			Destroy(go);
			_bricks.Remove(cell);
		}
	}

	/// <summary>
	/// Places the building on the first free cell. Every building takes one cell, whatever its side.
	/// </summary>
	public void InitBrick(string id, int side)
	{
		foreach (char col in BrickTools.Cells)
		{
			foreach (char row in BrickTools.Cells)
			{
				if (!_bricks.ContainsKey("" + col + row))
				{
					Place(id, "" + col + row);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Turns the 3D view's input (taps and the main camera's gestures) off while a UI tile is held.
	/// </summary>
	public void SetEnable3D(bool enable)
	{
		_enable3D = enable;
		_tapping &= enable;
		foreach (GestureRecognizer recognizer in Camera.main.GetComponents<GestureRecognizer>())
		{
			recognizer.enabled = enable;
		}
	}

	/// <summary>
	/// Saves a board with bricks: a new map gets a new id, the name "Level N" and the author name;
	/// an edited map keeps its id, name and author. "_GmMap" then names the thumbnail after the id.
	/// </summary>
	public void SaveMap()
	{
		if (_bricks.Count == 0)
			return;
		if (_map == null)
		{
			_map = new LocalMap();
			_map.id = Guid.NewGuid().ToString();
			_map.content = "ArkanoidMap,Level " + (GameController.GetInstance().GlobalModel.GetLocalMaps().Count + 1) + "," + GameContext.Instance.author_name.Replace(",", " ");
		}
		string[] head = _map.content.Split(',');
		_map.name = head[1];
		_map.editor = head[2];
		// One field per building: its char, then the cells of its bricks.
		_map.content = string.Join(",", head, 0, 3) + string.Concat(_bricks.GroupBy(b => b.Value.name).Select(g => "," + BrickTools.GetBrickChar(g.Key) + string.Concat(g.Select(b => b.Key))));
		_map.time = WSTimer.CurrentTimeTicks().ToString();
		GameController.GetInstance().GlobalModel.SaveLocalMap(_map);
		GameObject.Find("_GmMap").GetComponent<GmMap>().mapName = _map.id;
	}

	public void DeleteAll()
	{
		foreach (GameObject go in _bricks.Values)
		{
			Destroy(go);
		}
		_bricks.Clear();
	}

	public void GmSaveMap()
	{
		MapDataUtils.SaveMapWithGM(GameManager.GetInstance());
	}
}
