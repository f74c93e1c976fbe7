/*
 * A shop button for the gem pack named by stringID. Awake loads the pack from the global model,
 * fills in the count and price labels and subscribes to Golds events. A click starts a platform
 * purchase when real payment is on, or else adds the gems at once and shows the reward popup. A
 * Golds event whose id matches this button also shows the popup.
 */
using UnityEngine;
using jalriNor.Excel;
using yX.Cs;
using jalriNor.Unity;

public class GemButton : MonoBehaviour 
{
	public string stringID;//Golds_01 to 05
	public UILabel lbGemNum;//500+150
	public UILabel lbDollar;//0.99
    private Golds gemItem;

    void Awake()
    {
        GetComponent<NGUIClick>().onClick += ButtonClick;
        gemItem = GameController.GetInstance().GlobalModel.GetGemItem(stringID);
        lbGemNum.text = gemItem.count.ToString();
        lbDollar.text = gemItem.price_dollars;
        EventManager.Instance.Register<Golds>(ShowReward);
    }

    void OnDestroy()
    {
        EventManager.Instance.Unregister<Golds>(ShowReward);
    }

	private void ButtonClick(GameObject go, object obj)
    {
        if (GameConfig.REAL_PAY)
        {
            int index = -1;
            // Maps Golds_01 to Golds_06 to purchase indices 0 to 5. Any other stringID leaves
            // index at -1, so the click does nothing.
            switch (stringID)
            {
                case "Golds_01":
                    index = 0;
                    break;
                case "Golds_02":
                    index = 1;
                    break;
                case "Golds_03":
                    index = 2;
                    break;
                case "Golds_04":
                    index = 3;
                    break;
                case "Golds_05":
                    index = 4;
                    break;
                case "Golds_06":
                    index = 5;
                    break;
            }
            if (index >= 0)
            {
                DoodlePlatform.Purchase(index);
            }
        }
        else
        {
            // Without real payment the gems are added directly, with no purchase step.
            DataMamager.Instance.AddGem(gemItem.count);

            Singleton<FlurryLogger>.Instance.Gem_Out("Shop");
            SingletonScript<RewardFloatPanel>.Instance.ShowReward("gem","gem2",gemItem.count);
            
        }
	}

    private void ShowReward(Golds golds)
    {
        if (golds.id.Equals(stringID))
        {
            SingletonScript<RewardFloatPanel>.Instance.ShowReward("gem", "gem2", gemItem.count);
        }
    }
}
