/*
 * A scanned-map list button. Clicking opens the level info panel as Scan with the click payload.
 * UpdateButton loads "<map id>.png" asynchronously into uiTexture and reads the payload that
 * LoadScanMap sets before calling it.
 */
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity;

public class ScanMapButton : MonoBehaviour {
	
	public UITexture uiTexture;
	public UIDragScrollView dragScrollView;
	public LevelInfo panelLevelInfo;
	
	string photoURL = "SnapShoot/";
	
	void Awake(){
		GetComponent<NGUIClick>().onClick += ButtonClick;
	}
	
	void ButtonClick(GameObject go, object obj){
		panelLevelInfo.LevelInfoType = LevelInfo.LevelType.Scan;
		panelLevelInfo.Obj = obj;
		panelLevelInfo.ShowLevelInfo();
	}

	public void UpdateButton () {
		ScanMap scanMap = (ScanMap)GetComponent<NGUIClick>().obj;
		SingletonScript<AsyncImageDownload>.Instance.SetAsyncImage(scanMap.id+".png", uiTexture);
	}
}
