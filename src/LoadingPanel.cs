/*
 * Loading screen that moves between scenes with a two-phase progress bar; it also holds a cooldown
 * price lookup and a movable hit marker for other code. ShowLoading sets the timings and, for
 * later loads, first switches to the Loading scene. PrepareC fills the bar to 60% over time, loads
 * the target scene while filling the rest over at least lastTime, and hides the panel. The first
 * load also creates the global objects and decides on ads and the special offer flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.Unity;
using jalriNor.Unity.Scenes;
using jalriNor.Legion.Routers.Common;

using IEnumerator = System.Collections.IEnumerator;

public class LoadingPanel : SingletonScript<LoadingPanel>
{
    public GameObject panelLoading;
    public UIStretch uiStretch;
    public UILabel lbLoading;
    public UISprite hitPic;
    public GameObject challengeInfo;
    public GameObject loadLevel;
    public GameObject loadScene;
    public FloatNotify floatNotify;

    private float time;
    private float lastTime;

    private string[] labels = { " .    ", " . .  ", " . . ." };
    private int index;

    private float lbTime;

    private List<CooldownPrice> prices;

    private long lastLoginTime;

    public bool isFirstLoading;

    private UIAnchor hitAnchor;

    public bool showAd;

    public bool showSpecial;

    /// <summary>
    /// The first load at startup goes straight to the main scene, or its TorteNia variant, without
    /// first passing through the Loading scene.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        if (SysInfoManager.IsTorteNia())
        {
            ShowLoading("MainTorteNia", 3, 2, true);
        }
        else
        {
            ShowLoading("Main", 3, 2, true);
        }
        
        // Both values are read once; the login time is kept so the day check in PrepareC compares
        // against the value from startup.
        prices = GameController.GetInstance().GlobalModel.model.SelectAll<CooldownPrice>();
        lastLoginTime = Singleton<GameContext>.Instance.lastlogintime;

        hitPic.gameObject.SetActiveRecursively(false);
        hitAnchor = hitPic.GetComponent<UIAnchor>();
    }

    public void ShowLoading(string sceneName, float time = 0.5f, float lastTime = 1, bool isFirst = false)
    {
        this.time = time;
        this.lastTime = lastTime;
        this.isFirstLoading = isFirst;

        // Systems below mid level get longer phases, 4 more seconds of timed progress and 2 more
        // of final progress, so the first load runs 7 and at least 4 seconds.
        if (!SysInfoManager.IsSysLevelHighOrMid)
        {
            this.lastTime += 2;
            this.time += 4;
        }
        
        lbTime = 0;
        // Reset to true on every load.
        showAd = true;
        SetPercent(0);
        panelLoading.SetActiveRecursively(true);
        // The challenge info panel shows only when loading BrickOut with ChallengeMap as its level
        // parameter.
        if (sceneName.Equals("BrickOut"))
        {
            MySceneParam mySceneParam = Singleton<SceneManager>.Instance.GetSceneParam("BrickOut") as MySceneParam;
            if (mySceneParam != null && mySceneParam.LevelParam.Equals("ChallengeMap"))
            {
                challengeInfo.SetActiveRecursively(true);
            }
            else
            {
                challengeInfo.SetActiveRecursively(false);
            }
        }
        else
        {
            challengeInfo.SetActiveRecursively(false);
        }
        loadLevel.SetActiveRecursively(false);
        DoodlePlatform.HideFeatureview();
        if (!isFirst)
        {
            StartCoroutine(ChangeToLoadingC(sceneName, isFirst));
        }
        else
        {
            StartCoroutine(PrepareC(sceneName, isFirst));
        }
    }

    private IEnumerator ChangeToLoadingC(string sceneName, bool isFirst)
    {
        // The current scene is replaced by Loading before the timed progress and the target load
        // begin.
        AsyncOperation a = Application.LoadLevelAsync("Loading");
        while (!a.isDone)
            yield return null;
        StartCoroutine(PrepareC(sceneName, isFirst));
    }

    private IEnumerator PrepareC(string sceneName, bool isFirst)
    {
        float currentTime = 0;
        // Phase one depends on time alone: the bar goes from 0 to 60% over time seconds, so 1.5 of
        // 3 seconds gives 0.3.
        while (currentTime < time)
        {
            currentTime += Time.deltaTime;
            SetPercent(currentTime/time*0.6f);
            yield return null;
        }
        if (isFirst)
        {
            PrepareFirstLoading();
        }
        AsyncOperation a = Application.LoadLevelAsync(sceneName);
        float deltaTime = 0;
        // Loops until the load is done and at least lastTime has passed, so a fast load still
        // shows the last 40% filling; the bar stays at 100% if loading takes longer.
        while (!a.isDone || deltaTime < lastTime)
        {
            deltaTime += Time.deltaTime;
            SetPercent(Mathf.Min(0.6f + 0.4f*deltaTime/lastTime, 1));
            yield return null;
        }
        panelLoading.SetActiveRecursively(false);
        SetPercent(0);
        if (isFirst)
        {
            // Ads are shown unless the special offer is pending and the tutorial step is 13 or
            // more; the flags set below on a new day only affect later checks.
            if (Singleton<GameContext>.Instance.showspecial &&
                Singleton<GameContext>.Instance.tutorialstep >= 13)
            {

            }
            else
            {
                DoodlePlatform.ShowAds();
            }
            if (!WSTimer.IsPlatToday(lastLoginTime))
            {
                Singleton<GameContext>.Instance.showspecial = true;
                Singleton<GameContext>.Instance.showspecialbox = true;
            }
        }
        // showAd can be cleared by other code to stop the feature view on Main. MainTorteNia always
        // shows it.
        if (sceneName.Equals("Main") && showAd)
        {
				DoodlePlatform.ShowFeatureviewRect (11);
        }
        else
        {
            DoodlePlatform.HideFeatureview();
        }
        if (sceneName.Equals("MainTorteNia"))
        {
                DoodlePlatform.ShowFeatureviewRect(11);
        }
    }

    private void PrepareFirstLoading()
    {
        if (SysInfoManager.IsSysLevelHigh)
        {
            GameObject effectObj = ResourcesProvider.Instantiate<GameObject>("Global/_EffectManager");
            effectObj.name = effectObj.name.Replace("(Clone)", string.Empty);
        }
        else if (SysInfoManager.IsSysLevelMid)
        {
            GameObject effectObj = ResourcesProvider.Instantiate<GameObject>("ForTorteNia/_EffectManager");
            effectObj.name = effectObj.name.Replace("(Clone)", string.Empty);
        }

        GameObject handlerObj = ResourcesProvider.Instantiate<GameObject>("Global/_Handler");
        handlerObj.name = handlerObj.name.Replace("(Clone)", string.Empty);

        GameObject soundObj = ResourcesProvider.Instantiate<GameObject>("Global/_SoundManager");
        soundObj.name = soundObj.name.Replace("(Clone)", string.Empty);

        GameObject uiActionObj = ResourcesProvider.Instantiate<GameObject>("Global/_UIActionHandler");
        uiActionObj.name = uiActionObj.name.Replace("(Clone)", string.Empty);
    }

    /// <summary>
    /// Maps progress 0..1 to a bar width of 0.01..0.797, e.g. 0.6 gives 0.01 + 0.4722 = 0.4822.
    /// </summary>
    private void SetPercent(float percent)
    {
        uiStretch.relativeSize.x = 0.01f + 0.787f * percent;
    }

    private void Update()
    {
        lbTime += Time.deltaTime;
        if (lbTime > 0.5f)
        {
            // Advances the dot animation every half second, cycling through the three labels.
            index++;
            lbLoading.text = labels[index%3];
            lbTime = 0;
        }
    }

    public int GetCooldownPrice(int sec)
    {
        // Returns the gem count of the first row whose cooldown_max is at least sec, or the last
        // row's count beyond all rows; an empty table makes the final index -1 and throws.
        for (int i = 0; i < prices.Count; i++)
        {
            if (sec <= prices[i].cooldown_max)
            {
                return prices[i].gem_count;
            }
        }
        return prices[prices.Count - 1].gem_count;
    }

    public void ShowHit(UIAnchor uiAnchor)
    {
        hitAnchor.container = uiAnchor.container;
        hitAnchor.relativeOffset = uiAnchor.relativeOffset;
        hitPic.gameObject.SetActiveRecursively(true);
    }

    public void HideHit()
    {
        // The marker is first moved far outside its container, then HideHitC deactivates it one
        // frame later.
        hitAnchor.relativeOffset = new Vector2(100, 100);
        StartCoroutine(HideHitC());
    }

    private IEnumerator HideHitC()
    {
        yield return null;
        hitPic.gameObject.SetActiveRecursively(false);
    }
}
