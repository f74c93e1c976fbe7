/*
 * Bridges native callbacks into the game. It subscribes to the shared handler's generic messages,
 * purchase results and server-time replies, then requests the server time once at start. Purchases
 * credit gems or special items and post the changed item and the game context as events. The
 * server time is converted to local ticks for the session timer.
 */
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Excel;
using jalriNor.Cs;

public class ArkanoidUnityHandler : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        UnityHandler.Instance.onHandle += OnHandle;

        UnityHandler.Instance.onPurchaseSuccess += OnPurchaseSuccess;
        UnityHandler.Instance.onGetServerTime += OnGetServerTime;

        
        // The reply comes back through onGetServerTime, which is why that subscription is made
        // first.
        DoodlePlatform.GetTime();
    }

    private void OnHandle(UnityHandler.Message message)
    {
        switch (message)
        {
            case UnityHandler.Message.onFullScreenClosed:
                // A full-screen-closed message is forwarded as a plain string event; other
                // messages are ignored.
                EventManager.Instance.Post<string>("fullScreenClosed");
                break;
            
        }
    }

    public void OnPurchaseSuccess(int id)
    {
        switch (id)
        {
            // Ids 0 to 5 are gem packs, and id + 1 forms the key, so id 0 reads Golds_01 and id 5
            // reads Golds_06. Ids not listed here are ignored.
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                {
                    Golds gold = GameController.GetInstance().GlobalModel.GetGemItem("Golds_0" + (id + 1));
                    DataMamager.Instance.AddGem(gold.count);
                    Singleton<FlurryLogger>.Instance.Gem_Out("Shop");
                    EventManager.Instance.Post<Golds>(gold);
                    EventManager.Instance.Post<GameContext>(Singleton<GameContext>.Instance);
                }
                break;
            case 6:
                {                    
                    LtoInfo item;
                    // Id 6 serves two offers: the pending buy_item in the game context decides,
                    // and anything other than double_gem is treated as new_bee.
                    if( Singleton<GameContext>.Instance.buy_item.Equals("double_gem"))
                        item = GameController.GetInstance().GlobalModel.GetSpecialItem("double_gem");
                    else
                        item = GameController.GetInstance().GlobalModel.GetSpecialItem("new_bee");
                    DataMamager.Instance.BuySpecialItemByDollar(item);
                    EventManager.Instance.Post<LtoInfo>(item);
                    EventManager.Instance.Post<GameContext>(Singleton<GameContext>.Instance);
                }
                break;
            case 7:
                {
                    LtoInfo item = GameController.GetInstance().GlobalModel.GetSpecialItem("gem_special_sale");
                    DataMamager.Instance.BuySpecialItemByDollar(item);
                    // The item is posted before the context, so listeners see the purchase and
                    // then the refreshed state.
                    EventManager.Instance.Post<LtoInfo>(item);
                    EventManager.Instance.Post<GameContext>(Singleton<GameContext>.Instance);
                }
                break;
        }        
    }

    public void OnGetServerTime(long time)
    {
        // The epoch is shifted to local time before the seconds are added, so the stored ticks are
        // a local clock value; time = 60 gives the local-time epoch plus one minute.
        System.DateTime adjustedDate = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        adjustedDate = adjustedDate.AddSeconds(time);

        WSTimer.loginPlatTime = adjustedDate.Ticks;        
    }
}
