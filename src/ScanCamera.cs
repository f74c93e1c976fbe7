/*
 * Renders this camera into a 256×256 off-screen texture and, in the ScanMap scene, saves one frame
 * as a PNG named after the map's id under the persistent data folder. Start schedules TakePhoto
 * through the Handler singleton with a delay of 1. Both capture methods read the current scene's
 * parameter from the scene manager to choose the map record.
 */
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Cs;
using jalriNor.Excel;

public class ScanCamera : MonoBehaviour {
	private Camera shotCam;

	void Start () {
		shotCam = GetComponent<Camera> ();
		// The 24-bit depth buffer lets the render depth-sort; OnDestroy releases this texture.
		shotCam.targetTexture = new RenderTexture (256, 256, 24);
		SingletonScript<Handler>.Instance.HandleDelay (TakePhoto, 1, true);
	
	}

	void OnDestroy () {
		if (shotCam)
			shotCam.targetTexture.Release ();
	}
	public void TakePhoto() {
		MySceneParam param = Singleton<jalriNor.Unity.Scenes.SceneManager>.Instance.GetSceneParam(Singleton<jalriNor.Unity.Scenes.SceneManager>.Instance.GetCurrentSceneName()) as MySceneParam;
		
		if (param.LevelParam.Equals ("ScanMap")) {
			// ReadPixels copies from the active render texture, so the target must be made active
			// before the read and cleared after it.
			RenderTexture.active = shotCam.targetTexture;
			shotCam.Render ();

			Texture2D image = new Texture2D (256, 256, TextureFormat.RGB24, false);
			image.ReadPixels (new Rect (0, 0, shotCam.targetTexture.width, shotCam.targetTexture.height), 0, 0);
			RenderTexture.active = null;
			
			image.Apply ();
			byte[] bytes = image.EncodeToPNG ();
			Destroy (image);
			
			ScanMap map = param.Obj as ScanMap;
			string fName = map.id;

            // An existing file is kept, so each map id is captured only once. CreateDirectory does
            // nothing if the folder already exists.
            if (!System.IO.File.Exists(path + fName + ".png"))
            {
                System.IO.Directory.CreateDirectory(path);
                System.IO.File.WriteAllBytes(path + fName + ".png", bytes);
            }
		}
	}

    public void GmTakePhoto()
    {
        MySceneParam param = Singleton<jalriNor.Unity.Scenes.SceneManager>.Instance.GetSceneParam(Singleton<jalriNor.Unity.Scenes.SceneManager>.Instance.GetCurrentSceneName()) as MySceneParam;

        // Runs the same capture as TakePhoto, but for the ChallengeMap scene, taking the id from a
        // ChallengeInfo.
        if (param.LevelParam.Equals("ChallengeMap"))
        {
            RenderTexture.active = shotCam.targetTexture;
            shotCam.Render();

            Texture2D image = new Texture2D(256, 256, TextureFormat.RGB24, false);
            image.ReadPixels(new Rect(0, 0, shotCam.targetTexture.width, shotCam.targetTexture.height), 0, 0);
            RenderTexture.active = null;

            image.Apply();
            byte[] bytes = image.EncodeToPNG();
            Destroy(image);

            ChallengeInfo map = param.Obj as ChallengeInfo;
            string fName = map.id;
        }
    }

    public string path
    {
        get
        {
            // The trailing slash is needed because callers append the file name directly.
            return Application.persistentDataPath+"/ImageCache/";
        }
    }
}
