/*
 * Building brick in the selection list: it shows a lock image and shader while its building is
 * locked, and routes clicks either to the unlock prompt or to toggling MapManager's current
 * building with a scale tween. Start must run before RefreshLock or OnClick, because both read the
 * building and tween it caches.
 */
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity;


public class ClickBrick : MonoBehaviour {


	public GameObject imgLock;

 	private TweenScale tweenScale;
	private BrickProperty brickProperty;
	private Building building;

	// Use this for initialization
	void Start () {
		tweenScale =  GetComponent<TweenScale>();
		tweenScale.enabled = false;
		tweenScale.ResetToBeginning();
		
		brickProperty = GetComponent<BrickProperty>();
		
		building = GameController.GetInstance().GlobalModel.GetBuilding(brickProperty.buildingID);
	
		RefreshLock(null);
	}

	/// <summary>
	/// The argument is only compared by id: passing the building that was just unlocked re-clicks
	/// this brick so it becomes selected, while null only refreshes the lock image and shaders.
	/// </summary>
	public void RefreshLock(Building brick){
		if(imgLock){
			imgLock.SetActiveRecursively(!building.unlock);

			if(building.unlock){
				MaterialLoader[] materialLoaders = GetComponentsInChildren<MaterialLoader>();
				foreach(MaterialLoader m in materialLoaders){
					m.ResetShader();
				}

				if(brick!=null && brick.id.Equals(building.id)){
					OnClick();
				}

			}else{
				MaterialLoader[] materialLoaders = GetComponentsInChildren<MaterialLoader>();
				foreach(MaterialLoader m in materialLoaders){
					m.ShowShaderIndex(0);
				}
			}

		}

	}

	void OnClick()
	{
		UIBricks uiBricks = this.transform.parent.gameObject.GetComponent<UIBricks>();
		if(uiBricks){
			uiBricks.ResetAll();
		}
		if(!building.unlock){
			SingletonScript<UnlockButton>.Instance.ShowUnlock(building);
			MapManager.instance.CurBuildingId = string.Empty;
			return;
		}

		// The tween starts only when the selection changes; clicking the brick that is already
		// selected clears the selection, and ResetAnimation returns the tween to its start.
		if (MapManager.instance.CurBuildingId != brickProperty.buildingID)
		{
			tweenScale.enabled = true;
			MapManager.instance.CurBuildingId = brickProperty.buildingID;
			
		}else{

			MapManager.instance.CurBuildingId = string.Empty;
		}
	}

	public void ResetAnimation(){
		tweenScale.enabled = false;
		tweenScale.ResetToBeginning();
	}

}
