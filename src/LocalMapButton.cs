/*
 * A local-map list button. Clicking opens the level info panel as Local with the click payload.
 * UpdateButton loads "<map id>.png" asynchronously into uiTexture and reads the payload that
 * LoadLocalMap sets before calling it.
 */
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity;

public class LocalMapButton : MonoBehaviour {
	
	public UITexture uiTexture;
	public UIDragScrollView dragScrollView;
	public LevelInfo panelLevelInfo;
	
	string photoURL = "SnapShoot/";
	
	void Awake(){
		GetComponent<NGUIClick>().onClick += ButtonClick;
	}
	
	void ButtonClick(GameObject go, object obj){
		panelLevelInfo.LevelInfoType = LevelInfo.LevelType.Local;
		panelLevelInfo.Obj = obj;
		panelLevelInfo.ShowLevelInfo();
	}

	public void UpdateButton () {
		LocalMap localMap = (LocalMap)GetComponent<NGUIClick>().obj;
		SingletonScript<AsyncImageDownload>.Instance.SetAsyncImage(localMap.id+".png",uiTexture);
	}
}
