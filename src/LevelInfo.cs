/*
 * Detail panel for a selected map of one of three kinds: challenge, local or scanned. Callers set
 * LevelInfoType and Obj, then call ShowLevelInfo, which fills the labels and preview, builds a QR
 * code from the gzip-compressed map data, and records mapName and shareName. Button clicks reach
 * OnHandleAction by object name and start play, editing, deletion, production or a screenshot
 * share, and several of these read the values ShowLevelInfo stored. SaveMapName writes edited name
 * and author fields back into a local map's comma-separated content.
 */
using UnityEngine;
using System.Collections;
using jalriNor.Excel;
using jalriNor.Cs;
using jalriNor.Unity.Scenes;
using System;
using jalriNor.Unity;
using System.IO;
using jalriNor.UI;

public class LevelInfo : MonoBehaviour
{
    public enum LevelType
    {
        Challenge,
        Local,
        Scan
    }

    /// <summary>
    /// LevelInfoType and Obj must be set together: Obj is cast to ChallengeInfo, LocalMap or
    /// ScanMap according to the type, so a mismatch throws.
    /// </summary>
    private LevelType levelInfoType;
    public LevelType LevelInfoType
    {
        set{
            levelInfoType = value;
        }
        get { return levelInfoType; }
    }

    private object obj;
    public object Obj
    {
        set
        {
            obj = value;
        }
        get { return obj; }
    }

    public UILabel labelName;
    public UILabel lbEditor;
    public UISprite levelPic;
    public UITexture levelTex;
    public UITexture qrCodeTex;

    public MainUIManager uiManager;
    public LoadLocalMap loadLocalMap;
    public LoadScanMap loadScanMap;

    public GameObject btnDelete;
    public GameObject btnEdit;


    public UIInput inputField;
    public UIInput inputAuthor;

    public GameObject btnPlay;

    public GameObject btnProduce;
    public GameObject imgLogo;

    /// <summary>
    /// QR texture for the current map; ShowLevelInfo destroys the previous one before building the
    /// next.
    /// </summary>
    private Texture2D qrcode2D;

    private string photoURL = "SnapShoot/";

    /// <summary>
    /// Map data is comma-separated, with the name at index 1 and the author at index 2, so it needs
    /// at least three fields.
    /// </summary>
    private string mapData;

    private string mapName;

    /// <summary>
    /// Folder checked for a cached preview of a scanned map.
    /// </summary>
    public string path
    {
        get
        {
            return Application.persistentDataPath + "/ImageCache/";
        }

    }

    /// <summary>
    /// Folder for exported share screenshots; SaveImage creates it before writing.
    /// </summary>
    public string sharePath
    {
        get
        {
            return Application.persistentDataPath + "/ImageShare/";
        }
    }

    void Start()
    {
        UIActionHandler.Instance.onHandleAction += OnHandleAction;
    }

    void OnDestroy()
    {
        // Unity's object check skips unsubscribing when the handler object is already gone during
        // teardown.
        if (UIActionHandler.Instance)
        {
            UIActionHandler.Instance.onHandleAction -= OnHandleAction;
        }
    }

    private bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        // Buttons are told apart by their GameObject name; unknown names are ignored, and every
        // call returns true.
        switch (uiEvent.gameObject.name)
        {
            case "level_entry_produce":
                MainUIManager.Instance.ShowBall();
                MainUIManager.Instance.btnBack.SetActiveRecursively(true);
                break;
            case "level_entry_playpanel":
                // With no balls left, the best ball is selected before play starts.
                if (BallUtils.GetCurBallCount() <= 0)
                {
                    BallUtils.SetBestBall();
                }
                
                // Starting a level at tutorial step 3 completes that step and moves it to 4.
                if (Singleton<GameContext>.Instance.tutorialstep == 3)
                {
                    Singleton<GameContext>.Instance.tutorialstep = 4;
                    Singleton<FlurryLogger>.Instance.Tutorial_Complete("SelectLevel");
                }

                // The Local load type is set for every kind, and mapName comes from the last
                // ShowLevelInfo call.
                GameController.GetInstance().LoadType = MapLoadType.Local;
                GameController.GetInstance().LevelName = mapName;
                if (LevelInfoType == LevelType.Local)
                {
                    Singleton<SceneManager>.Instance.SetSceneParam("BrickOut", new MySceneParam("LocalMap", obj));
                }
                else if (LevelInfoType == LevelType.Challenge)
                {
                    ChallengeInfo challengeInfo = (ChallengeInfo)obj;
                    Singleton<GameContext>.Instance.lastlevel = challengeInfo.id_order;
                    // The first two challenge levels switch to skill_03 when the current skill is
                    // still locked.
                    if (challengeInfo.id_order <= 2 && !SkillUtils.IsSkillUnlock(SkillUtils.GetCurSkillName()))
                    {
                        DataMamager.Instance.UseSkill("skill_03");
                    }
                    Singleton<SceneManager>.Instance.SetSceneParam("BrickOut", new MySceneParam("ChallengeMap", obj));
                }
                else if (LevelInfoType == LevelType.Scan)
                {
                    Singleton<SceneManager>.Instance.SetSceneParam("BrickOut", new MySceneParam("ScanMap", obj));
                }

                SingletonScript<LoadingPanel>.Instance.ShowLoading("BrickOut");
                break;
            case "level_entry_editbutton":
                Singleton<SceneManager>.Instance.SetSceneParam("MapEditor", new MySceneParam("LocalMap", obj));
                SingletonScript<LoadingPanel>.Instance.ShowLoading("MapEditor");
                break;
            // Only local and scanned maps can be deleted; for a challenge this case does nothing.
            case "level_entry_deletebutton":
                if(LevelInfoType == LevelType.Local)
                {
                    LocalMap local_map = (LocalMap)obj;
                    loadLocalMap.DeleteLocalMap(local_map.id);
                    uiManager.CloseLevelInfo();
                    gameObject.SetActiveRecursively(false);
                }
                else if (LevelInfoType == LevelType.Scan)
                {
                    ScanMap scan_map = (ScanMap)obj;
                    loadScanMap.DeleteScanMap(scan_map.id);
                    uiManager.CloseLevelInfo();
                    gameObject.SetActiveRecursively(false);
                }
                break;
            case "level_entry_sharepanel":
                {
                    // Sharing happens only on high or mid system levels.
                    if (SysInfoManager.IsSysLevelHighOrMid)
                    {
                        StartCoroutine(SaveImage());
                    }
                }
                break;
        }
        return true;
    }

    private string shareName;

    IEnumerator  SaveImage() 
    {
        // The edit button is hidden and the logo shown, so the capture includes the logo but not
        // the button. Waiting for end of frame lets that frame render before pixels are read.
        btnEdit.SetActiveRecursively(false);
        imgLogo.SetActiveRecursively(true);
        yield return new WaitForEndOfFrame();
        // The capture region scales with the screen: at 480×800 it is 393×544 pixels, starting at
        // (44, 170).
        Texture2D image = new Texture2D(Screen.width * 393/480, Screen.height * 544/800);
        image.ReadPixels(new Rect(Screen.width * 44 / 480, Screen.height * 170 / 800, Screen.width * 393 / 480, Screen.height * 544 / 800), 0, 0, true);
        image.Apply();
        var png = image.EncodeToPNG();
        // The texture is destroyed once encoded, since only the PNG bytes are kept.
        Destroy(image);
        Directory.CreateDirectory(sharePath);
        // shareName comes from ShowLevelInfo, so sharing depends on an earlier show.
        File.WriteAllBytes(shareName, png);
        DoodlePlatform.SharePhoto(shareName, Singleton<GameContext>.Instance.txt_share);

        // Edit is restored only for local maps, which matches what ShowLevelInfo shows.
        btnEdit.SetActiveRecursively(LevelInfoType == LevelType.Local);
        imgLogo.SetActiveRecursively(false);
    }

    public void ShowLevelInfo()
    {
        // Opening a level at tutorial step 2 advances the tutorial to step 3 and shows its hint.
        if (Singleton<GameContext>.Instance.tutorialstep == 2)
        {
            Singleton<GameContext>.Instance.tutorialstep = 3;
            SingletonScript<Tutorial>.Instance.ShowTutorialBtn(3);
        }

        gameObject.SetActiveRecursively(true);

        // Produce and Play are mutually exclusive, depending on whether the balls have run out.
        btnProduce.SetActiveRecursively(BallUtils.OutOfBall());
        btnPlay.SetActiveRecursively(!BallUtils.OutOfBall());

        imgLogo.SetActiveRecursively(false);
        // The previous QR texture is freed here because a new one is created below.
        Destroy(qrcode2D);

        switch (LevelInfoType)
        {
            case LevelType.Challenge:
                {
                    btnDelete.SetActiveRecursively(false);
                    btnEdit.SetActiveRecursively(false);
                    ChallengeInfo info = (ChallengeInfo)obj;
                    levelPic.gameObject.SetActiveRecursively(false);
                    levelTex.gameObject.SetActiveRecursively(true);                    
                    // Challenge previews load from Resources by id, and their data is the level's
                    // map_info.
                    levelTex.mainTexture = Resources.Load(photoURL + "ChallengeMap/" + info.id) as Texture2D;
                    mapData = info.map_info;
                    string[] strs = mapData.Split(',');

                    mapName = strs[1];

                    labelName.text = strs[1];
                    lbEditor.text = strs[2];

                    // Name and author are editable only for local maps.
                    inputField.enabled = false;
                    inputAuthor.enabled = false;

                    qrcode2D = new Texture2D(256, 256);
                    // The QR code encodes the gzip-compressed map data into a 256×256 texture.
                    Color32[] pixels = QRCodeTools.Encode(QRCodeTools.GZipCompress(mapData), qrcode2D.width, qrcode2D.height);
                    qrcode2D.SetPixels32(pixels);
                    qrcode2D.Apply();
                    qrCodeTex.mainTexture = qrcode2D;

                    // Challenge shares are named after the map name, while local and scanned
                    // shares use the map id.
                    shareName = this.sharePath + mapName + ".png";
                    break;
                }
            case LevelType.Local:
                {
                    btnDelete.SetActiveRecursively(true);
                    btnEdit.SetActiveRecursively(true);
                    LocalMap map = (LocalMap)obj;
                    levelPic.gameObject.SetActiveRecursively(false);
                    levelTex.gameObject.SetActiveRecursively(true);
                    SingletonScript<AsyncImageDownload>.Instance.SetAsyncImage(map.id + ".png" , levelTex);
                    qrcode2D = new Texture2D(256, 256);
                    Color32[] pixels = QRCodeTools.Encode(QRCodeTools.GZipCompress(map.content), qrcode2D.width, qrcode2D.height);
                    qrcode2D.SetPixels32(pixels);
                    qrcode2D.Apply();
                    qrCodeTex.mainTexture = qrcode2D;
                    mapData = map.content;
                    string[] strs = mapData.Split(',');

                    mapName = strs[1];
                    labelName.text = strs[1];
                    lbEditor.text = strs[2];

                    inputField.value = strs[1];
                    inputField.enabled = true;
                    inputAuthor.value = strs[2];
                    inputAuthor.enabled = true;

                    shareName = this.sharePath + map.id + ".png";
                    break;
                }
            case LevelType.Scan:
                {
                    btnDelete.SetActiveRecursively(true);
                    btnEdit.SetActiveRecursively(false);
                    ScanMap map = (ScanMap)obj;
                    // A scanned map shows its cached preview only when the file exists; otherwise
                    // the fallback sprite is shown.
                    if( System.IO.File.Exists(this.path + map.id + ".png"))
                    {
                        levelTex.gameObject.SetActiveRecursively(true);
                        levelPic.gameObject.SetActiveRecursively(false);
                        SingletonScript<AsyncImageDownload>.Instance.SetAsyncImage(map.id + ".png", levelTex);
                    }
                    else
                    {
                        levelTex.gameObject.SetActiveRecursively(false);
                        levelPic.gameObject.SetActiveRecursively(true);
                    }
                    qrcode2D = new Texture2D(256, 256);
                    Color32[] pixels = QRCodeTools.Encode(QRCodeTools.GZipCompress(map.content), qrcode2D.width, qrcode2D.height);
                    qrcode2D.SetPixels32(pixels);
                    qrcode2D.Apply();
                    qrCodeTex.mainTexture = qrcode2D;
                    mapData = map.content;
                    string[] strs = mapData.Split(',');

                    mapName = strs[1];
                    labelName.text = strs[1];
                    lbEditor.text = strs[2];

                    inputField.enabled = false;
                    inputAuthor.enabled = false;

                    shareName = this.sharePath + map.id + ".png";
                    break;
                }
        }

        // The manager is told to show the panel only after all content is filled.
        uiManager.ShowLevelInfo();
    }

    public void SaveMapName()
    {
        // This is valid only for local maps; the cast throws for the other kinds.
        LocalMap local_map = (LocalMap)obj;

        mapData = local_map.content;
        string[] strs = mapData.Split(',');
        // Commas in the edits become spaces so the field layout stays intact: a name typed as
        // "A,B" is stored as "A B".
        strs[1] = inputField.value.Replace(",", " ");
        strs[2] = inputAuthor.value.Replace(",", " ");
        mapData = string.Join(",", strs);
        local_map.content = mapData;
        // The rewritten content is saved back through the model store.
        GameController.GetInstance().GlobalModel.model.InsertOrUpdate<LocalMap>(local_map);
    }
}
