/*
 * One tile in a challenge-level grid. UpdateButton reads the ChallengeInfo attached to the click
 * component and fills in the preview, number, order, stars and lock state. Clicking a locked level
 * does nothing; otherwise the level either loads straight into play or opens the shared level-info
 * panel. UpdateTexture takes a scroll position, hides the tile's content when its row leaves a
 * visible band and refreshes the stars when the row returns.
 */
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Cs;
using jalriNor.Unity.Scenes;
using jalriNor.Unity;

public class ChallengeMapButton : MonoBehaviour
{
    public UITexture uiTexture;
    public UIDragScrollView dragScrollView;
    public LevelInfo panelLevelInfo;

    public UILabel lbLevelNum;

    string photoURL = "SnapShoot/ChallengeMap/";

    public GameObject goStar1;
    public GameObject goStar2;
    public GameObject goStar3;

    public GameObject imgBgLocked;
    public GameObject imgLock;

    private ChallengeInfo challengeInfo; 

    public GameObject challengeShow;

    public int order;

    void Awake()
    {
        GetComponent<NGUIClick>().onClick += ButtonClick;        
    }

    private void ButtonClick(GameObject go, object obj)
    {
        // challengeInfo is set only by UpdateButton, so UpdateButton must run before any click.
        if (challengeInfo.is_locked)
            return;

        if (SysInfoManager.IsXiaoY())
        {
            Singleton<SceneManager>.Instance.SetSceneParam("BrickOut", new MySceneParam("ChallengeMap",challengeInfo));

            SingletonScript<LoadingPanel>.Instance.ShowLoading("BrickOut");
        }
        else
        {
            panelLevelInfo.LevelInfoType = LevelInfo.LevelType.Challenge;
            panelLevelInfo.Obj = obj;
            panelLevelInfo.ShowLevelInfo();
        }
    }

    public void UpdateButton()
    {
        // The click component's obj carries the level data, so it must already hold a
        // ChallengeInfo.
        challengeInfo = (ChallengeInfo)GetComponent<NGUIClick>().obj;
        uiTexture.mainTexture = Resources.Load(photoURL + challengeInfo.id) as Texture2D;
        // The number label is the id from character 10 onward; an id shorter than 10 characters
        // throws here.
        lbLevelNum.text = challengeInfo.id.Substring(10);
        order = challengeInfo.id_order;

        UpdateStars();
    }

    private void UpdateStars()
    {
        if (challengeInfo != null)
        {
            if (challengeInfo.star1_get)
            {
                goStar1.SetActiveRecursively(true);
            }
            else
            {
                goStar1.SetActiveRecursively(false);
            }

            if (challengeInfo.star2_get)
            {
                goStar2.SetActiveRecursively(true);
            }
            else
            {
                goStar2.SetActiveRecursively(false);
            }

            if (challengeInfo.star3_get)
            {
                goStar3.SetActiveRecursively(true);
            }
            else
            {
                goStar3.SetActiveRecursively(false);
            }

            imgBgLocked.SetActiveRecursively(challengeInfo.is_locked);
            imgLock.SetActiveRecursively(challengeInfo.is_locked);
        }
    }

    private void OnEnable()
    {
        // Stars are refreshed on enable only while the content is shown; hidden tiles catch up
        // when UpdateTexture reveals them.
        if(showTexture)
            UpdateStars();
    }

    bool showTexture = true;
    public void UpdateTexture( float y )
    {
        if (order <= 0)
            return;

        // Tiles sit three to a row, so order 7 gives row 2 and a visible window of y between -300
        // and 570.
        int myRow = (order-1) / 3;
        if( y > -650 + 175 * myRow && y < 220 + 175 * myRow)
        {
            if (!showTexture)
            {
                challengeShow.SetActiveRecursively(true);
                showTexture = true;
                UpdateStars();
            }
        }
        else
        {
            if(showTexture)
            {
                challengeShow.SetActiveRecursively(false);
                showTexture = false;
            }            
        }
    }
}
