/*
 * When photoURL is non-empty, loads that Resources texture into this object's UITexture.
 */
using UnityEngine;

public class LoadLevelSnapShoot : MonoBehaviour {
	
	public string photoURL;
	
	void Start () {
		if(photoURL.Length > 0)
		{
			UITexture uiTexture = GetComponent<UITexture>();
			uiTexture.mainTexture = Resources.Load(photoURL) as Texture2D;
		}
	}
}
