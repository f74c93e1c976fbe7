/*
 * Recycle bin button that toggles MapManager's delete mode, clearing the current building and
 * starting a scale tween on entry; holding it turns 3D off until release.
 */
using UnityEngine;

public class ClickRecycleBin : MonoBehaviour {

 	private TweenScale tweenScale;

	// Use this for initialization
	void Start () {
		tweenScale =  GetComponent<TweenScale>();
		tweenScale.enabled = false;
		tweenScale.ResetToBeginning();
	}

	void OnClick()
	{
		UIBricks uiBricks = this.transform.parent.gameObject.GetComponent<UIBricks>();
		if(uiBricks){
			uiBricks.ResetAll();
		}

		// A second click only turns delete mode off; the tween keeps its state until
		// ResetAnimation is called.
		if (!MapManager.instance.DeleteMode)
		{
			tweenScale.enabled = true;
			MapManager.instance.CurBuildingId = string.Empty;
			MapManager.instance.DeleteMode = true;
		}
		else
		{
			MapManager.instance.DeleteMode = false;
		}
	}

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			MapManager.instance.SetEnable3D(false);
		}
		else
		{
			MapManager.instance.SetEnable3D(true);		
		}
	}


	public void ResetAnimation(){
		tweenScale.enabled = false;
		tweenScale.ResetToBeginning();
	}
}
