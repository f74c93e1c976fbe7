/*
 * Builds a panel of brick icons, one per building that has a UI prefab, plus a recycle bin, all
 * parented under this object and laid out by the UITable. Update watches the main camera's Y
 * rotation, and when it changes it sets every icon tagged "uiBrick" to the opposite local Y
 * rotation. ResetAll and RefreshLock forward to each icon's click component, so InitBricks must
 * have run in Start before they are called.
 */
using UnityEngine;
using System.Collections.Generic;
using jalriNor.Excel;
using jalriNor.Unity;

public class UIBricks : MonoBehaviour {

	public UITable uiTable;
	public GameObject goPrefabs;
	public UIDraggableCamera uiViewCamera;
	public GameObject goContainer;

	private BrickPrefabs brickPrefabs;
	private List<GameObject> uiBricks = new List<GameObject>();
	private GameObject recycleBin;
	private float angle;

	private GameObject mainCamera;
	private float eulerAnglesY;

	void Start () {
		brickPrefabs = goPrefabs.GetComponent<BrickPrefabs> ();
		InitBricks ();	

		mainCamera = GameObject.Find ("MainCamera");	
		eulerAnglesY = mainCamera.transform.eulerAngles.y;
	}


	void Update () {
		float tempEulerAnglesY = mainCamera.transform.eulerAngles.y;
		// Only walks the hierarchies when the angle has changed since the last frame.
		if (eulerAnglesY != tempEulerAnglesY) {
			for (int i = 0; i < uiBricks.Count; i++) {
				SetEulerAnglesY (uiBricks[i], tempEulerAnglesY);
			}
			SetEulerAnglesY (recycleBin, tempEulerAnglesY);
			eulerAnglesY = tempEulerAnglesY;
		}
	}

	void SetEulerAnglesY(GameObject go, float y){		
		if (go.tag.Equals ("uiBrick")) {
			// 360 − y equals −y over a full turn, e.g. a camera at 90° gives 270°.
			go.transform.localRotation = Quaternion.Euler (0, 360 - y, 0);
		} else {
			// Untagged objects are searched recursively, so tagged children at any depth,
			// including those under the recycle bin, get rotated.
			for(int i = 0; i < go.transform.childCount; i++ ){
				SetEulerAnglesY (go.transform.GetChild(i).gameObject, y);
			}
		}
	}
		


	private void InitBricks(){
		// Buildings are visited by integer id from 1 to count. Ids that return null are skipped,
		// and an id above count is never reached.
		int count = GameController.GetInstance ().GlobalModel.buildingInfos.Count;
		recycleBin = (GameObject)GameObject.Instantiate (brickPrefabs.GetRecycleBinPrefab ());
		recycleBin.transform.parent = gameObject.transform;		
		recycleBin.transform.localScale = Vector3.one;
		recycleBin.transform.localPosition = Vector3.zero;
		recycleBin.transform.localRotation = Quaternion.identity;
		// The instances are moved recursively onto this object's layer so they match the panel.
		SetLayer (recycleBin, gameObject.layer);

		UIDragCamera uiDragCamera = recycleBin.GetComponent<UIDragCamera> ();
		uiDragCamera.draggableCamera = uiViewCamera;
		// Drag scripts are wired to the view camera but start disabled.
		uiDragCamera.enabled = false;

		UIStretch uiStretch = recycleBin.GetComponent<UIStretch> ();
		uiStretch.container = goContainer;
		
		for (var i = 1; i <= count; i++) {	
			var buildingInfo = GameController.GetInstance ().GlobalModel.GetBuildingInfoByIntID (i);
			if (buildingInfo != null) {
				string brickID = buildingInfo.id;

				// A building whose id has no UI prefab gets no icon.
				if (brickPrefabs.GetUIBrickPrefab(brickID)) {
					GameObject uiBrick = (GameObject)GameObject.Instantiate (brickPrefabs.GetUIBrickPrefab (brickID));
					uiBrick.transform.parent = gameObject.transform;
					uiBrick.transform.localScale = Vector3.one;
					uiBrick.transform.localPosition = Vector3.zero;
					uiBrick.transform.localRotation = Quaternion.identity;
					SetLayer (uiBrick, gameObject.layer);

					UIDragCamera uiBrickDragCamera = uiBrick.GetComponent<UIDragCamera> ();
					uiBrickDragCamera.draggableCamera = uiViewCamera;	
										
					uiBrickDragCamera.enabled = false;

					UIStretch buildingUIStretch  = uiBrick.GetComponent<UIStretch> ();
					buildingUIStretch.container = goContainer;

					uiBricks.Add (uiBrick);
				}

			}
		}		
		// Set after every icon is added, so the table lays them all out together.
		uiTable.repositionNow = true;
	}

	private void SetLayer(GameObject go, int layer){
		go.layer = layer;
		if (go.transform.childCount != 0) {
			for(int i = 0; i < go.transform.childCount; i++){
				SetLayer(go.transform.GetChild(i).gameObject, layer);
			}
		}
	}

	public void ResetAll(){
		for (int i = 0; i < uiBricks.Count; i++) {
			ClickBrick clickBrick = uiBricks [i].GetComponent<ClickBrick> ();
			clickBrick.ResetAnimation ();
		}

		ClickRecycleBin clickRecycleBin = recycleBin.GetComponent<ClickRecycleBin> ();
		clickRecycleBin.ResetAnimation ();
		// ResetAll also hides the unlock button.
		SingletonScript<UnlockButton>.Instance.btnUnlock.SetActiveRecursively(false);
	}

	public void RefreshLock(Building building){
		for (int i = 0; i < uiBricks.Count; i++) {
			ClickBrick clickBrick = uiBricks [i].GetComponent<ClickBrick> ();
			clickBrick.RefreshLock(building);
		}
	}

}
