/*
 * One row in the limited-time offer list. SpecialItems creates the row, stores its LtoInfo in
 * NGUIClick.obj and calls UpdateButton, which copies the offer into the labels and restarts a
 * once-per-second countdown. The row removes itself after a gem purchase, a direct dollar grant, a
 * matching success event or the end of the countdown.
 */
using UnityEngine;
using System.Collections;
using jalriNor.Excel;
using yX.Cs;

public class SpecialButton : MonoBehaviour
{
    public UIDragScrollView uiDragScrollView;
    
    public UILabel lbName;
    public UILabel lbDescription;
    public UILabel lbTime;
    public UILabel lbOff;
    public UILabel lbGemPrice;
    public UILabel lbDollar;

    public UISprite gemIcon;
    public UISprite rewardIcon;
    public SpecialItems specialItems;
    LtoInfo specialItem;
    /// <summary>
    /// Seconds left on the offer. UpdateButton sets it and CountDown decrements it.
    /// </summary>
    long time;//seconds

    // Use this for initialization
    void Awake()
    {
        GetComponent<NGUIClick>().onClick += ButtonClick;
        EventManager.Instance.Register<LtoInfo>(BuySpecialSuccess);
    }
    
    void OnDestroy()
    {
        EventManager.Instance.Unregister<LtoInfo>(BuySpecialSuccess);
    }

    private void BuySpecialSuccess(LtoInfo ltoInfo)
    {
        // Rows that are inactive ignore the event.
        if (ltoInfo.key.Equals(specialItem.key) && gameObject.active)
        {
            // Detaching the row first takes it out of the child count that SpecialItems lays out.
            // Destroy only takes effect at the end of the frame.
            gameObject.transform.parent = null;
            specialItems.RepositionNow();
            Destroy(gameObject);
        }
    }

    private void ButtonClick(GameObject go, object obj)
    {
        if (specialItem.price.Equals("USD"))
        {
            if (GameConfig.REAL_PAY)
            {
                // double_gem and new_bee both use the DOUBLE_GEMS pay code, and
                // GameContext.buy_item records which one was bought. gem_special_sale sets no
                // buy_item, and any other key starts no purchase.
                if (specialItem.key.Equals("double_gem"))
                {
                    DoodlePlatform.Purchase((int)PayCode.DOUBLE_GEMS);
                    Singleton<GameContext>.Instance.buy_item = "double_gem";

                }
                else if (specialItem.key.Equals("gem_special_sale"))
                {
                    DoodlePlatform.Purchase((int)PayCode.GEM_SPECIAL_SALE);
                }
                else if (specialItem.key.Equals("new_bee"))
                {
                    DoodlePlatform.Purchase((int)PayCode.DOUBLE_GEMS);
                    Singleton<GameContext>.Instance.buy_item = "new_bee";
                }
            }
            else
            {
                DataMamager.Instance.BuySpecialItemByDollar(specialItem);

                gameObject.transform.parent = null;
                specialItems.RepositionNow();
                Destroy(gameObject);
            }
        }
        else
        {
            if (DataMamager.Instance.BuySpecialItem(specialItem))
            {
                gameObject.transform.parent = null;
                specialItems.RepositionNow();
                Destroy(gameObject);
            }
        }
    }

    public void UpdateButton(long time)
    {
        specialItem = (LtoInfo)GetComponent<NGUIClick>().obj;
        lbName.text = specialItem.name;
        lbDescription.text = specialItem.description;
        lbOff.text = specialItem.discount;
        rewardIcon.spriteName = specialItem.icon;

        if (specialItem.price.Equals("USD"))
        {
            lbDollar.gameObject.SetActiveRecursively(true);
            lbGemPrice.gameObject.SetActiveRecursively(false);

            gemIcon.gameObject.SetActiveRecursively(false);
            lbDollar.text = "$"+specialItem.price_count;
        }
        else
        {
            lbDollar.gameObject.SetActiveRecursively(false);
            lbGemPrice.gameObject.SetActiveRecursively(true);

            gemIcon.gameObject.SetActiveRecursively(true);
            lbGemPrice.text = specialItem.price_count.ToString();
        }
        this.time=time;
        // Stopping the coroutine by name before starting it keeps a single countdown when a row is
        // refreshed.
        StopCoroutine("CountDown");
        StartCoroutine("CountDown");
    }

    IEnumerator CountDown()
    {
        // Each value is shown after a one-second wait. With time 3 the label shows 3, 2, 1 and 0,
        // and TimeUp runs after about four seconds.
        while (time >= 0)
        {
            yield return new WaitForSeconds(1f);
            lbTime.text = WSTimer.TickFormat(time, 3); ;
            time--;
        }
        TimeUp();
    }

    private void TimeUp()
    {
        // Posts SpecialRed so that the SpecialRed badge recomputes which offers are still running.
        EventManager.Instance.Post<string>("SpecialRed");

        gameObject.transform.parent = null;
        specialItems.RepositionNow();
        Destroy(gameObject);
    }
}
