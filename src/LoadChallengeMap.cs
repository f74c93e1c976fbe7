/*
 * Builds the challenge level grid. Awake creates one button per challenge map with id_order up to
 * maxLevelCount. It picks the left, middle or right prefab by column and names the button after
 * the map id. It also wires the stretch, click payload, scroll view and level info panel. A
 * coroutine lays the table out two frames later. Update refreshes button textures after the
 * container scrolls more than 70 units. HideButtons scrolls once to the row of the last played
 * level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jalriNor.Excel;
using jalriNor.Cs;
using jalriNor.Unity;


public class LoadChallengeMap : MonoBehaviour {
	public GameObject challengeMapGoLeft;
	public GameObject challengeMapGoMid;
	public GameObject challengeMapGoRight;
	public Camera uiCamera;
	public GameObject container;
	public UITable uiTable;
	public UIScrollView uiScrollView;
	public LevelInfo panelLevelInfo;
	
	private float curPos;
	private List<ChallengeMapButton> mapButtons = new List<ChallengeMapButton>();
	bool isFirst = true;
	int maxLevelCount = 100;

	void Awake(){
		mapButtons.Clear();
		// On IsXiaoY devices the list is capped at 15 levels, and every locked map is unlocked and
		// written back through InsertOrUpdate.
		if(SysInfoManager.IsXiaoY()){
            maxLevelCount = 15;
        }
		MyDebuger.Debuger.LogWS("load challenge start");
		List<ChallengeInfo> challengeMapList = GameController.GetInstance().GlobalModel.GetChallengeMaps();

        if(SysInfoManager.IsXiaoY()){
            
			for(int k=0; k<challengeMapList.Count; k++){
				if(challengeMapList[k].is_locked){
					challengeMapList[k].is_locked = false;
					GameController.GetInstance().GlobalModel.model.InsertOrUpdate<ChallengeInfo>(challengeMapList[k]);
				}
			}
		}
		
		for( int i=0; i<challengeMapList.Count; i++)
		{
			if(challengeMapList[i].id_order > maxLevelCount){
				continue;
			}

			GameObject mapButton;
			// The column follows id_order mod 3: 1 is left, 2 is middle, 0 is right. So 7 goes
			// left and 9 goes right.
			if(challengeMapList[i].id_order%3 == 1)
			{
				mapButton = Instantiate(challengeMapGoLeft) as GameObject;
			}
			else if(challengeMapList[i].id_order%3 == 2)
			{
				mapButton = Instantiate(challengeMapGoMid) as GameObject;
			}
			else
			{
				mapButton = Instantiate(challengeMapGoRight) as GameObject;
			}
			mapButton.name = challengeMapList[i].id;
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
			nguiClick.obj = challengeMapList[i];
			// add UIDragScrollView
			UIDragScrollView uiDragScrollView = mapButton.GetComponent<UIDragScrollView>();
			uiDragScrollView.scrollView = uiScrollView;
			// add ResultButton
			ChallengeMapButton resultButton = mapButton.GetComponent<ChallengeMapButton>();
			resultButton.UpdateButton();
			resultButton.dragScrollView = uiDragScrollView;
			resultButton.panelLevelInfo = panelLevelInfo;
			
			mapButtons.Add(resultButton);
		}
		MyDebuger.Debuger.LogWS("load challenge end");
		
		// The coroutine is started on Handler.Instance, not on this component.
		Handler.Instance.StartCoroutine(RepositionDelayC());
	}
	
	/// <summary>
	/// Waits two frames before asking the UITable to lay out the new buttons and switching the
	/// container panel to soft clipping.
	/// </summary>
	IEnumerator RepositionDelayC(){
		
		yield return null;
		yield return null;
		
		uiTable.repositionNow = true;
		
		UIPanel panel = container.GetComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		
		MyDebuger.Debuger.LogWS("reposition end");
	}

	void Update(){
		float nextPos = container.transform.localPosition.y;
		// Textures update only after a move of more than 70 units since the last update, not every
		// frame.
		if(Mathf.Abs (nextPos - curPos) > 70f){
			curPos = nextPos;
			for(int i=0; i<mapButtons.Count; i++){
				mapButtons[i].UpdateTexture(curPos);
			}
		}
		
		// On IsXiaoY devices, Escape hides a showing full-screen ad and otherwise quits the
		// application.
		if(SysInfoManager.IsXiaoY() && Input.GetKeyUp(KeyCode.Escape)){
            if(DoodlePlatform.IsFullScreenSmallIsShowing()){
				DoodlePlatform.HideAds();
            }
            else{
                Application.Quit();
            }
		}
	}
	
	/// <summary>
	/// The row count is ceil(count / 3). The last level's row is (lastlevel - 1) / 3, clamped to
	/// 1..totalRow-2, and the spring target is -20 + 175 * (row - 1). With 100 levels (34 rows) and
	/// last level 10: row 3, target 330. With last level 1: row 0 is clamped to 1, target -20.
	/// </summary>
	public void HideButtons(){
		if(isFirst){
			
			int totalCount = GameController.GetInstance().GlobalModel.GetChallengeMaps().Count;
			if(totalCount > maxLevelCount){
				totalCount = maxLevelCount;
			}
			
			int totalRow = (int)Mathf.Ceil(totalCount/3f);
			int lastlevelID = GameContext.Instance.lastlevel;
			int curRow = (lastlevelID-1)/3;
			curRow = Mathf.Clamp (curRow, 1, totalRow-2);
			
			SpringPanel springPanel = container.GetComponent<SpringPanel>();
			springPanel.target.y = -20 + 175 * (curRow - 1);
			springPanel.enabled = true;
			
			// curPos is read before the spring has moved, so textures first refresh for the
			// current position and Update catches up as it scrolls.
			curPos = container.transform.localPosition.y;
			for(int i = 0; i < mapButtons.Count; i++){
				mapButtons[i].UpdateTexture(curPos);
			}
			
			isFirst = false;
		}
	}
}
