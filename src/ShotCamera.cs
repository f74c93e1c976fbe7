/*
 * Saves a 256x256 PNG of what this camera sees. Awake gives the camera its own render texture,
 * which OnDestroy releases. TakePhoto renders into that texture, reads it back and writes
 * ImageCache/<mapName>.png, taking mapName from the GmMap on the object named "_GmMap".
 */
using UnityEngine;
using System.IO;

public class ShotCamera : MonoBehaviour {

	private Camera shotCam;

	public string path{
		get{
			return Application.persistentDataPath + "/ImageCache/";
		}
	}

	void Awake () {
		shotCam = GetComponent<Camera>();
		shotCam.targetTexture = new RenderTexture(256,256,24);
	}	

	void OnDestroy () {
		shotCam.targetTexture.Release();
	}
	
	public void TakePhoto()
	{
		GameObject dataMap = GameObject.Find("_GmMap");
		GmMap dataController = dataMap.GetComponent<GmMap>();

		// ReadPixels reads from the active render texture, so it is set to the camera's texture
		// for the read and reset to null afterwards.
		RenderTexture.active = shotCam.targetTexture;
		shotCam.Render();
		
		Texture2D image = new Texture2D(256, 256, TextureFormat.RGB24, false);
		image.ReadPixels(new Rect(0, 0, shotCam.targetTexture.width, shotCam.targetTexture.height), 0, 0);
		RenderTexture.active = null;
		image.Apply();
		byte[] bytes = image.EncodeToPNG();
		
		Destroy(image);
		
		Directory.CreateDirectory(path);
		File.WriteAllBytes(path + dataController.mapName + ".png", bytes);
	}
}
