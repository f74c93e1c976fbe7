/*
 * Handles the back key and the named buttons of the map editing scene. Start subscribes
 * OnHandleAction to the shared UIActionHandler and starts the game music, and OnDestroy undoes
 * both. Escape and the back button go through ClickBack, which closes an open reward or shop panel
 * first. With neither panel open, it saves the map, takes a snapshot with the shot camera and
 * loads "Main" with a scene parameter picked from the current scene's parameter.
 */
using UnityEngine;

using jalriNor.Unity;
using jalriNor.Unity.Scenes;
using jalriNor.UI;
using jalriNor.Cs;

public class BtnManager : SingletonScript<BtnManager> {
	
	public GameObject camera;
	
	public GameObject shotCamera;
	
	public GameObject shopPanel;
	
	public GameObject panelReward;
	
	void Start(){
		SingletonScript<UIActionHandler>.Instance.onHandleAction += new UIActionHandler.OnHandleAction(OnHandleAction);
		SingletonScript<SoundManager>.Instance.PlayMusic(SoundURL.BGM_GAME);
	}
	
	void OnDestroy(){
		// Unity's bool test on an object is false once it is destroyed, so a singleton already
		// gone during teardown is skipped.
		if(SingletonScript<UIActionHandler>.Instance){
			SingletonScript<UIActionHandler>.Instance.onHandleAction -= OnHandleAction;
		}
		
		if(SingletonScript<SoundManager>.Instance){
			SingletonScript<SoundManager>.Instance.StopMusic(SoundURL.BGM_GAME);
		}
	}
	
	void Update(){
		if(Input.GetKeyUp(KeyCode.Escape)){
			ClickBack();
		}
	}

	void ClickBack(){
		// The reward panel is checked before the shop panel, and the scene is left only when
		// neither is open.
		if(panelReward.active){
			panelReward.SetActiveRecursively(false);
		}
		else if(shopPanel.active){
			shopPanel.SetActiveRecursively(false);
		}
		else{
			MapManager.instance.SaveMap();
			// Once three or more local maps are stored, the "full_blocks" special is started on
			// DataMamager.
			if(GameController.GetInstance().GlobalModel.GetLocalMaps().Count >= 3){
				DataMamager.Instance.StartSpecial("full_blocks");
			}
			
			// shot Photo
			shotCamera.SetActiveRecursively(true);
			ShotCamera shotCtrl = shotCamera.GetComponent<ShotCamera>();
			shotCtrl.TakePhoto();
			// The shot camera is active only around TakePhoto and is switched off again right
			// after it.
			shotCamera.SetActiveRecursively(false);
			
			MySceneParam param = SceneManager.Instance.GetSceneParam(SceneManager.Instance.GetCurrentSceneName()) as MySceneParam;
			if(param != null)
			{
				// The editor and local-map parameters return with "make_level", any other
				// parameter returns with "challenge", and a missing MySceneParam falls back to
				// "make_level".
				if(param.LevelParam.Equals("MapEditor") || param.LevelParam.Equals("MapEditorLevel") || param.LevelParam.Equals ("LocalMap"))
				{
					SceneManager.Instance.SetSceneParam("Main", new MySceneParam("make_level"));
					LoadingPanel.Instance.ShowLoading("Main", 0.5f, 2f, false);
				}
				else
				{
					SceneManager.Instance.SetSceneParam("Main", new MySceneParam("challenge"));
					LoadingPanel.Instance.ShowLoading("Main", 0.5f, 2f, false);
				}
			}
			else{
				SceneManager.Instance.SetSceneParam("Main", new MySceneParam("make_level"));
				LoadingPanel.Instance.ShowLoading("Main", 0.5f, 2f, false);
			}
		}
	}

	/// <summary>
	/// Dispatches on the clicked GameObject's name. Unknown names do nothing, and true is returned
	/// in every case. BtnSave repeats ClickBack's save and snapshot but always returns with
	/// "make_level".
	/// </summary>
	bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
	{	
		switch(uiEvent.gameObject.name)
		{
		case "main_page_backbutton":
			ClickBack();
			break;
		case "BtnSave":
			MapManager.instance.SaveMap();
			if(GameController.GetInstance().GlobalModel.GetLocalMaps().Count >= 3){
				DataMamager.Instance.StartSpecial("full_blocks");
			}
			
			shotCamera.SetActiveRecursively(true);
			ShotCamera shotCtrl = shotCamera.GetComponent<ShotCamera>();
			shotCtrl.TakePhoto();
			shotCamera.SetActiveRecursively(false);
			
			SceneManager.Instance.SetSceneParam("Main", new MySceneParam("make_level"));
			LoadingPanel.Instance.ShowLoading("Main", 0.5f, 2f, false);
			break;
		case "BtnDeleteAll":
			MapManager.instance.DeleteAll();
			break;
		case "BtnGmSave":
			MapManager.instance.GmSaveMap();
			break;
		case "main_page_addbutton_gem":
			shopPanel.SetActiveRecursively(true);
			shopPanel.GetComponent<UpdateSpecial>().UpdateUI();
			break;
		}
		
		return true;		
	}
}
