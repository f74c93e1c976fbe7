// The MapEditor scene: the board seen from above (a cell is 20 px: cell col,row at screen 50+20col, 210+20row), the palette, the unlock prompt and the editor's buttons.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Kit;

public static class MapEditorScene
{
	public static void Register()
	{
		Application.RegisterScene("MapEditor", Build);
	}

	static void Build()
	{
		Camera main = View("MainCamera", typeof(DragRecognizer), typeof(TapRecognizer));
		main.tag = "MainCamera";
		GameObject shot = View("ShotCamera", typeof(ShotCamera)).gameObject;
		shot.SetActive(false);
		Go("_GmMap", null, typeof(GmMap));
		Go("MapManager", null, typeof(MapManager));
		BoxCollider plane = C<BoxCollider>("Plane", null);
		plane.size = new Vector3(20, 1, 20);
		plane.center = new Vector3(0, -0.5f, 0);
		BrickPrefabs bp = C<BrickPrefabs>("BrickPrefabs", null);
		bp.brickPrefabs = new List<BrickPrefabs.BrickPrefab>();
		foreach (string id in Ids())
			bp.brickPrefabs.Add(new BrickPrefabs.BrickPrefab { buildingID = id, go = Asset("brick_" + id, () => Brick(id)), uiGo = Asset("icon_" + id, () => Icon(id)) });
		bp.recycleBinPrefab = Asset("recycle_bin", () =>
		{
			GameObject r = Go("recycle_bin", null, typeof(ClickRecycleBin), typeof(UIDragCamera), typeof(UIStretch));
			r.AddComponent<TweenScale>().enabled = false;
			Lb("recycle_bin_label", r, "Delete");
			return r;
		});

		BtnManager bm = C<BtnManager>("UIRoot", null);
		GameObject root = bm.gameObject;
		UICam(root);
		bm.camera = main.gameObject;
		bm.shotCamera = shot;
		UIBricks ub = C<UIBricks>("palette", Panel("palette_panel", root), typeof(UITable));
		ub.uiTable = ub.GetComponent<UITable>();
		ub.goPrefabs = bp.gameObject;
		ub.goContainer = ub.transform.parent.gameObject;
		ub.uiViewCamera = C<UIDraggableCamera>("palette_camera", root);
		UnlockButton un = C<UnlockButton>("unlock", root);
		un.btnUnlock = Go("unlock_button", un.gameObject);
		Lb("unlock_button_label", un.btnUnlock, "Unlock");
		un.lbPrice = Lb("unlock_price", un.btnUnlock);
		Btn("BtnSave", root, "Save");
		Btn("BtnDeleteAll", root, "Delete All");
		Btn("BtnGmSave", root, "GM Save").SetActive(false);
		Btn("main_page_backbutton", root, "Back");
		Btn("main_page_addbutton_gem", root, "+");
		bm.panelReward = Panel("reward_panel", root);
		bm.panelReward.SetActive(false);
		bm.shopPanel = Panel("shop_panel", root, typeof(UpdateSpecial));
		ShopList(bm.shopPanel);
		GemPacks(bm.shopPanel);
		bm.shopPanel.SetActive(false);
	}

	// The building ids, in the order of the map chars (BrickTools).
	static IEnumerable<string> Ids()
	{
		for (char c = 'A'; c <= 'U'; c++) yield return BrickTools.GetBrickId(c);
	}

	// A camera straight above the board, 40 units of board per screen height.
	static Camera View(string name, params Type[] more)
	{
		Camera c = C<Camera>(name, null, more);
		c.orthographic = true;
		c.orthographicSize = 20;
		c.transform.position = new Vector3(0, 30, 0);
		c.transform.rotation = Quaternion.Euler(90, 0, 0);
		return c;
	}

	// A placed building: a unit box on the Brick layer, its label (for `show`) naming its cell.
	static GameObject Brick(string id)
	{
		GameObject go = Go(id, null, typeof(BoxCollider), typeof(UILabel), typeof(BoardCell));
		go.layer = 9;
		return go;
	}

	// A palette icon: its building's look (greyed by MaterialLoader while locked), name and lock.
	static GameObject Icon(string id)
	{
		GameObject go = Go(id, null, typeof(BrickProperty), typeof(ClickBrick), typeof(UIDragCamera), typeof(UIStretch));
		go.tag = "uiBrick";
		go.GetComponent<BrickProperty>().buildingID = id;
		go.GetComponent<BrickProperty>().side = 1;
		go.AddComponent<TweenScale>().enabled = false;
		MaterialLoader ml = C<MaterialLoader>(id + "_model", go, typeof(MeshRenderer));
		ml.shaders = new[] { Shader.Find("Custom/UnlitTexture") };
		Lb(id + "_label", go, id);
		go.GetComponent<ClickBrick>().imgLock = Lb(id + "_lock", go, "locked").gameObject;
		return go;
	}
}

class BoardCell : MonoBehaviour
{
	void Start()
	{
		GetComponent<UILabel>().text = "cell " + (transform.position.x + 9.5f) + "," + (transform.position.z + 9.5f);
	}
}
