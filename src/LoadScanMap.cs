/*
 * Lists scanned maps, newest first, and turns picked photos into new scanned levels. Start and
 * DeleteScanMap manage the buttons like the local map list, but names start at "00000" and
 * scrolling needs 6 children. PickPhoto, subscribed to UnityHandler in Awake and removed in
 * OnDestroy, loads the photo file. The photo is decoded as a QR code with ZXing and its text
 * GZip-decompressed. Text starting with "ArkanoidMap" becomes a new ScanMap that SaveScanMap
 * stores before opening "BrickOut". Any other result shows a float notification instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jalriNor.Excel;
using ZXing;
using ZXing.Common;
using System.IO;
using System;
using jalriNor.Cs;
using jalriNor.Unity;
using jalriNor.Unity.Scenes;


public class LoadScanMap : MonoBehaviour {
	public GameObject scanMapGo;
	public Camera uiCamera;
	public GameObject container;
	public UITable uiTable;
	public UIScrollView uiScrollView;
	public LevelInfo panelLevelInfo;
	
	public UILabel lbDescription;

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

    /// <summary>
    /// One reader is reused for every picked photo. Pixels and size hold the last loaded image only
    /// until it is decoded.
    /// </summary>
    private BarcodeReader barcodeReader;
    private Color32[] pixels;
    private int width, height;
    string QRResult;

    void Awake(){
        barcodeReader = new BarcodeReader(); 
            
        // With both options off, ZXing neither retries rotated images nor spends extra effort, so
        // only upright, readable codes decode.
        barcodeReader.AutoRotate = false;           
        barcodeReader.TryHarder = false;   
        SingletonScript<UnityHandler>.Instance.onPickPhoto += new UnityHandler.OnPickPhoto(PickPhoto);
		
		lbDescription.text = GameContext.Instance.txt_getlevel;

    }

	void Start () {
		List<ScanMap> scanMapList = GameController.GetInstance().GlobalModel.GetScanMaps();
        scanMapList.Sort(delegate(ScanMap map1, ScanMap map2)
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
		
		for(int i=0; i<scanMapList.Count; i++){
			GameObject mapButton;
			mapButton = Instantiate(scanMapGo) as GameObject;
			
			mapButton.transform.parent = gameObject.transform;
			mapButton.transform.localScale = Vector3.one;
			mapButton.transform.localPosition = Vector3.zero;
			mapButton.transform.localRotation = Quaternion.identity;
			// add NGUIClick
			NGUIClick nguiClick = mapButton.GetComponent<NGUIClick>();
			nguiClick.obj = scanMapList[i];
			// add UIDragScrollView
			UIDragScrollView uiDragScrollView = mapButton.GetComponent<UIDragScrollView>();
			uiDragScrollView.scrollView = uiScrollView;
			// add ResultButton
			ScanMapButton resultButton =  mapButton.GetComponent<ScanMapButton>();
			resultButton.UpdateButton();
			resultButton.dragScrollView = uiDragScrollView;
			resultButton.panelLevelInfo = panelLevelInfo;
			
			// Zero-padded from "00000" in the newest-first order, so string order matches the
			// list.
			mapButton.name = i.ToString("D5");
			
		}
		
		Handler.Instance.StartCoroutine(RepositionDelayC());
	}
	
	IEnumerator RepositionDelayC(){
		
		yield return null;
		yield return null;
		
		uiTable.repositionNow = true;
		
		UIPanel panel = container.GetComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		
		yield return null;
		// Scrolling is turned off below 6 children, counted a frame after any Destroy has taken
		// effect.
		if(gameObject.transform.childCount < 6){
			uiScrollView.enabled = false;
		}
		else{
			uiScrollView.enabled = true;	
		}
	}

	/// <summary>
	/// Removes the first button whose ScanMap payload has this id, along with its two PNG files and
	/// its model entry. The layout reruns either way.
	/// </summary>
	public void DeleteScanMap(string id) 
	{
		for(int i = 0; i < gameObject.transform.childCount; i++){
			NGUIClick nguiClick = gameObject.transform.GetChild(i).GetComponent<NGUIClick>();
			ScanMap scanMap = (ScanMap)nguiClick.obj;
			
			if(scanMap.id.Equals(id)){
				Destroy(gameObject.transform.GetChild(i).gameObject);
			
				Directory.CreateDirectory(sharePath);
				File.Delete(path+id+".png");
				File.Delete(sharePath+id+".png");
				GameController.GetInstance().GlobalModel.DeleteScanMap(scanMap);
				break;
			}
		}
		
		Handler.Instance.StartCoroutine(RepositionDelayC());
	}
    #region public method

    public void SaveScanMap(ScanMap scanMap)
    {
        // A map the model reports as existing only shows a notice. Nothing is saved and no scene
        // loads.
        if (GameController.GetInstance().GlobalModel.IsMapExist(scanMap))
        {
			LoadingPanel.Instance.floatNotify.ShowFloatNotify("You've already got this level.");
            return;
        }
        GameController.GetInstance().GlobalModel.SaveScanMap(scanMap);

        // 这里要给用户一个解bug的球
        if (BallUtils.GetCurBallCount() == 0)
        {
            DataMamager.Instance.SetBallLevel(1);

            DataMamager.Instance.AddBall(1, 1);
        }

        // The saved map is handed to "BrickOut" as a "ScanMap" scene parameter.
        SceneManager.Instance.SetSceneParam("BrickOut", new MySceneParam("ScanMap", scanMap));
        LoadingPanel.Instance.ShowLoading("BrickOut", 1f, 1f, false);
    }

    #endregion


    void OnDestroy()
    {
        // A new delegate for the same method and target compares equal, so this removes the one
        // added in Awake.
        SingletonScript<UnityHandler>.Instance.onPickPhoto -= new UnityHandler.OnPickPhoto(PickPhoto);
    }

    public void PickPhoto(string path)
    {
        string uriPath = "file://" + path;
        StartCoroutine(LoadPhotoC(uriPath));
    }

    IEnumerator LoadPhotoC(string filePath)
    {
        MyDebuger.Debuger.LogWS(filePath);

        // Polls isDone once per frame until the file has loaded.
        WWW www = new WWW(filePath);
        while (!www.isDone)
        {
            yield return null;
        }

        // Only the pixel copy and size are kept. The WWW and the texture are released straight
        // away.
        Texture2D tex = www.texture;
        www.Dispose();
        pixels = tex.GetPixels32();
        width = tex.width;
        height = tex.height;
        Destroy(tex);

        if (pixels != null)
        {
            var result = barcodeReader.Decode(pixels, width, height);
            // Decode returns null when no code is found, which gives the "could not be read"
            // notice.
            if (result != null)
            {
                QRResult = result.Text;
                MyDebuger.Debuger.Log("devtest scan: " + QRCodeTools.GZipDecompress(QRResult));
                // Only text that decompresses to something starting with "ArkanoidMap" is taken as
                // a level.
                if (QRCodeTools.GZipDecompress(QRResult).StartsWith ("ArkanoidMap"))
                {
                    ScanMap scanMap = new ScanMap();
                    // Each scan gets a fresh Guid as its id, with a placeholder name and author.
                    scanMap.id = Guid.NewGuid().ToString();
                    scanMap.name = "New Level";
                    scanMap.editor = "Unknown Author";
                    scanMap.content = QRCodeTools.GZipDecompress(QRResult);
                    // The current ticks are stored as text in time, the field Start's sort parses.
                    scanMap.time = WSTimer.CurrentTimeTicks().ToString();
                    SaveScanMap(scanMap);
                }
                else
                {
                    LoadingPanel.Instance.floatNotify.ShowFloatNotify("This QR code is not a Balls VS Blocks game.");
                }
            }
            else
            {
                LoadingPanel.Instance.floatNotify.ShowFloatNotify("The QR code could not be read.");
            }
            // The pixel array is cleared after each decode attempt.
            pixels = null;
        }
    }

}
