/*
 * A popup for a single limited-time offer. Start picks the most recently started offer among those
 * that are triggered, unbought and have more than 300 s left. It shows the popup only on first
 * load, when showspecial is set and the tutorial step is at least 13. A "NewBee" string event
 * shows the new_bee offer instead. The popup hides itself after a purchase, on a matching success
 * event or when its countdown ends, and then shows the platform feature view.
 */
using UnityEngine;
using System.Collections;
using jalriNor.Excel;
using jalriNor.Unity;
using yX.Cs;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip.Compression;

public class specialManager : MonoBehaviour
{

    public UILabel lbName, lbDetails, lbTime, lbOff1, lbOff2, lbGemPrice, lbDollar;
    public UISprite gemIcon, rewardIcon;
    public GameObject goBtn;

    LtoInfo speialInfo;
    /// <summary>
    /// Seconds left on the offer shown; UpdateUI recomputes it from start_time.
    /// </summary>
    long secondsLeft;//seconds
    // Use this for initialization
    void Awake()
    {
        goBtn.GetComponent<NGUIClick>().onClick += ClickButton;
        EventManager.Instance.Register<LtoInfo>(BuySpecialSuccess);
        EventManager.Instance.Register<string>(ShowNewBee);
    }

    void OnDestroy()
    {
        EventManager.Instance.Unregister<LtoInfo>(BuySpecialSuccess);
        EventManager.Instance.Unregister<string>(ShowNewBee);
    }

    private void BuySpecialSuccess(LtoInfo ltoInfo)
    {
        // The active check comes first, so a hidden popup ignores these events.
        if (gameObject.active && ltoInfo.key.Equals(speialInfo.key))
        {
            gameObject.SetActiveRecursively(false);
            SingletonScript<MainUIManager>.Instance.btnBack.SetActiveRecursively(false);
            DoodlePlatform.ShowFeatureviewRect(11);
        }
    }

    void Start()
    {

        long curTime = WSTimer.CurrentTimeTicks();

        long shortestTime = 10 * 24 * 60 * 60L;//save 10 days
        // 999 only flags that no offer qualified; it is never used as an index.
        int index = 999;
        List<LtoInfo> items = GameController.GetInstance().GlobalModel.GetSpecialItems();
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].triggered && !items[i].is_bought)
            {
                long startTime = WSTimer.GetTimeFromStr(items[i].start_time);
                long time = (curTime - startTime) / 10000000L;
                // Offers started 1000 s and 5000 s ago, both with 2-hour windows, both qualify,
                // and the 1000 s one wins. An offer with 200 s left is skipped.
                if (time < items[i].time * 60 * 60 && time < shortestTime && (items[i].time * 60 * 60 - time) > 300)//hours
                {
                    shortestTime = time;
                    index = i;
                }
            }
        }
        if (index != 999)
        {
            speialInfo = items[index];
        }


        // All four conditions must hold. showspecial is cleared on display, so the popup appears
        // only once until the flag is set again.
        if (SingletonScript<LoadingPanel>.Instance.isFirstLoading && Singleton<GameContext>.Instance.showspecial && Singleton<GameContext>.Instance.tutorialstep >= 13 && index != 999)
        {
            gameObject.SetActiveRecursively(true);
            Singleton<GameContext>.Instance.showspecial = false;
            UpdateUI();
            SingletonScript<MainUIManager>.Instance.btnBack.SetActiveRecursively(true);
            SingletonScript<SoundManager>.Instance.PlayEffect(SoundURL.GEM, false);
            SingletonScript<LoadingPanel>.Instance.showAd = false;
        }
        else
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    public void ShowNewBee(string str)
    {
        if (str.Equals("NewBee"))
        {
            ShowNewSpecial(); 
        }
    }

    public void ShowNewSpecial()
    {
        long curTime = WSTimer.CurrentTimeTicks();
        List<LtoInfo> items = GameController.GetInstance().GlobalModel.GetSpecialItems();
        // Each new_bee item still within its window is shown in turn, so the last match stays on
        // screen. Unlike Start, this check ignores triggered and is_bought.
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].key.Equals("new_bee"))
            {
                long startTime = WSTimer.GetTimeFromStr(items[i].start_time);
                long time = (curTime - startTime) / 10000000L;
                if (time < items[i].time * 60 * 60)//hours
                {
                    speialInfo = items[i];
                    gameObject.SetActiveRecursively(true);
                    UpdateUI();
                    SingletonScript<MainUIManager>.Instance.btnBack.SetActiveRecursively(true);
                    SingletonScript<SoundManager>.Instance.PlayEffect(SoundURL.GEM, false);
                    DoodlePlatform.HideFeatureview();
                }
            }
        }
    }

    private void UpdateUI()
    {
        lbName.text = speialInfo.name;
        lbDetails.text = speialInfo.description;
        // discount is split at its first space, for example "25% OFF". Without a space, IndexOf
        // returns -1 and Substring throws.
        int index = speialInfo.discount.IndexOf(' ');
        lbOff1.text = speialInfo.discount.Substring(0, index);//"25%";
        lbOff2.text = speialInfo.discount.Substring(index+1);//"OFF";
        rewardIcon.spriteName = speialInfo.icon;
        if (speialInfo.price.Equals("USD"))
        {
            lbDollar.gameObject.SetActiveRecursively(true);
            lbGemPrice.gameObject.SetActiveRecursively(false);

            gemIcon.gameObject.SetActiveRecursively(false);
            lbDollar.text = "$" + speialInfo.price_count;
        }
        else
        {
            lbDollar.gameObject.SetActiveRecursively(false);
            lbGemPrice.gameObject.SetActiveRecursively(true);

            gemIcon.gameObject.SetActiveRecursively(true);
            lbGemPrice.text = speialInfo.price_count.ToString();
        }
        long startTime = WSTimer.GetTimeFromStr(speialInfo.start_time);
        long time = (WSTimer.CurrentTimeTicks() - startTime) / 10000000L;
        // For a 3-hour offer started 1000 s ago, secondsLeft is 10800 - 1000 = 9800.
        secondsLeft = speialInfo.time * 60 * 60 - time;

        // Restarting by name keeps a single countdown, for example when a NewBee event arrives
        // while the popup is open.
        StopCoroutine("CountDown");
        StartCoroutine("CountDown");
    }

    IEnumerator CountDown()
    {
        // TimeUp runs once secondsLeft passes -1, about secondsLeft + 1 seconds after the start.
        while (secondsLeft >= 0)
        {
            yield return new WaitForSeconds(1f);
            lbTime.text = WSTimer.TickFormat(secondsLeft, 3);
            secondsLeft--;
        }
        TimeUp();
    }

    private void TimeUp()
    {
        gameObject.SetActiveRecursively(false);
        DoodlePlatform.ShowFeatureviewRect(11);
    }

    private void ClickButton(GameObject go, object obj)
    {
        if (speialInfo.price.Equals("USD"))
        {
            if (GameConfig.REAL_PAY)
            {
                // new_bee shares the DOUBLE_GEMS pay code with double_gem, and only
                // GameContext.buy_item tells them apart. Other keys start no purchase.
                if (speialInfo.key.Equals("double_gem"))
                {
                    DoodlePlatform.Purchase((int)PayCode.DOUBLE_GEMS);
                    Singleton<GameContext>.Instance.buy_item = "double_gem";

                }
                else if (speialInfo.key.Equals("gem_special_sale"))
                {
                    DoodlePlatform.Purchase((int)PayCode.GEM_SPECIAL_SALE);
                }
                else if (speialInfo.key.Equals("new_bee"))
                {
                    DoodlePlatform.Purchase((int)PayCode.DOUBLE_GEMS);
                    Singleton<GameContext>.Instance.buy_item = "new_bee";
                }
            }
            else
            {
                // Without real payment the dollar offer is granted and the popup closes at once. A
                // gem purchase closes the popup only when BuySpecialItem returns true.
                DataMamager.Instance.BuySpecialItemByDollar(speialInfo);
                gameObject.SetActiveRecursively(false);
                DoodlePlatform.ShowFeatureviewRect(11);
            }
        }
        else
        {
            if (DataMamager.Instance.BuySpecialItem(speialInfo))
            {
                gameObject.SetActiveRecursively(false);
                DoodlePlatform.ShowFeatureviewRect(11);
            }
        }
    }
}
