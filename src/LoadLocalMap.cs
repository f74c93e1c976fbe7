/*
 * Lists the stored local maps, newest first, as buttons under this object, followed by an "add
 * map" button. Each map button gets the stretch, click payload, scroll view and level info panel.
 * A coroutine then lays the table out and enables scrolling only when there are enough children.
 * DeleteLocalMap removes one map's button, its cached PNG files and its model entry, then runs the
 * layout again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jalriNor.Excel;
using System.IO;
using System;
using jalriNor.Cs;
using jalriNor.Unity;


public class LoadLocalMap : MonoBehaviour {
	public GameObject localMapGo;
	public Camera uiCamera;
	public GameObject container;
	public UITable uiTable;
	public GameObject addMapGo;
	public UIScrollView uiScrollView;
	public LevelInfo panelLevelInfo;
	
	public string path{
		get{
			return Application.persistentDataPath + "/ImageCache/";
		}
	}
	
	public string sharePath{
		get{
			return Application.persistentDataPath + "/ImageShare/";
		}
	}
	
	void Start () {
		List<LocalMap> localMapList = GameController.GetInstance().GlobalModel.GetLocalMaps();
        // Sorts newest first: an earlier time returns 1, which places map1 after map2.
        localMapList.Sort(delegate(LocalMap map1, LocalMap map2)
        { 
            long time1 = WSTimer.GetTimeFromStr(map1.time);
            long time2 = WSTimer.GetTimeFromStr(map2.time);
            if(time1 < time2){
                return 1;
            }
            else if(time1 > time2){
                return -1;
            }
			else{
				return 0;
			}
        });
		
		for( int i=0; i<localMapList.Count; i++)
		{
			GameObject mapButton;
			mapButton = Instantiate(localMapGo) as GameObject;
			
			mapButton.transform.parent = gameObject.transform;
			mapButton.transform.localScale = Vector3.one;
			mapButton.transform.localPosition = Vector3.zero;
			mapButton.transform.localRotation = Quaternion.identity;
			// add UIStretch
			UIStretch uiStretch = mapButton.GetComponent<UIStretch>();
			uiStretch.uiCamera = uiCamera;
			uiStretch.container = container;
			// add NGUIClick
			NGUIClick nguiClick = mapButton.GetComponent<NGUIClick>();
			nguiClick.obj = localMapList[i];
			// add UIDragScrollView
			UIDragScrollView uiDragScrollView = mapButton.GetComponent<UIDragScrollView>();
			uiDragScrollView.scrollView = uiScrollView;
			// add ResultButton
			LocalMapButton resultButton =  mapButton.GetComponent<LocalMapButton>();
			resultButton.UpdateButton();
			resultButton.dragScrollView = uiDragScrollView;
			resultButton.panelLevelInfo = panelLevelInfo;
			
			// Names are zero-padded from "00001" in sorted order, so their string order follows
			// the list. The add button's "0000" sorts before all of them.
			mapButton.name = (i+1).ToString("D5");
		}
		
		GameObject addMapButton = Instantiate(addMapGo) as GameObject;
		addMapButton.transform.parent = gameObject.transform;
		addMapButton.transform.localScale = Vector3.one;
		addMapButton.transform.localPosition = Vector3.zero;
		addMapButton.transform.localRotation = Quaternion.identity;
		addMapButton.name = "0000";
		UIStretch uiStretch1 = addMapButton.GetComponent<UIStretch>();
		uiStretch1.uiCamera = uiCamera;
		uiStretch1.container = container;
		UIDragScrollView uiDragScrollView1 = addMapButton.GetComponent<UIDragScrollView>();
		uiDragScrollView1.scrollView = uiScrollView;
		
		Handler.Instance.StartCoroutine(RepositionDelayC());
	}
	
	IEnumerator RepositionDelayC(){
		
		yield return null;
		yield return null;
		
		uiTable.repositionNow = true;
		
		UIPanel panel = container.GetComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		
		yield return null;
		// Destroy takes effect at the end of a frame, so the extra frame lets a deletion show in
		// childCount. Fewer than 8 children, the add button included, turns scrolling off.
		if(gameObject.transform.childCount < 8){
			uiScrollView.enabled = false;
		}
		else{
			uiScrollView.enabled = true;	
		}
	}

	/// <summary>
	/// Finds the first child whose NGUIClick payload is a LocalMap with this id. It destroys that
	/// button, deletes "&lt;id&gt;.png" from ImageCache and ImageShare, and removes the map from
	/// the model. The layout reruns even if no child matched.
	/// </summary>
	public void DeleteLocalMap(string id) 
	{
		for(int i = 0; i < gameObject.transform.childCount; i++){
			NGUIClick nguiClick = gameObject.transform.GetChild(i).GetComponent<NGUIClick>();
			LocalMap localMap = (LocalMap)nguiClick.obj;
			
			if(localMap.id.Equals(id)){
				Destroy(gameObject.transform.GetChild(i).gameObject);
			
				// File.Delete ignores a missing file but throws for a missing directory, so the
				// share folder is created first.
				Directory.CreateDirectory(sharePath);
				File.Delete(path+id+".png");
				File.Delete(sharePath+id+".png");
				GameController.GetInstance().GlobalModel.DeleteLocalMap(localMap);
				break;
			}
		}
		Handler.Instance.StartCoroutine(RepositionDelayC());
	}
}
