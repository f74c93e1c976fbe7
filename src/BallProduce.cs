/*
 * Shows one ball type's production row: its queued count, time left and a finish-now button priced
 * by remaining time. The row hides itself while nothing is queued and reacts to ProduceInfo events
 * for its ball id. ProduceManager calls SetTimeLeft each second, which also sets price, and
 * FinishAll charges that price, so the finish-now cost is the one from the last tick.
 */
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Cs;
using jalriNor.Unity;

public class BallProduce : MonoBehaviour
{
    
    public GameObject btnProducing;
    public GameObject btnFinish;
    
    public UILabel lbTimeLeft;
    public UILabel lbBallCount;
    
    public string ballId;
    
    public BallFactoryUI ballFactory;
	public UIList uiList;
	
	/// <summary>
	/// Its isVisible flag records whether anything is queued; OnEnable uses it to keep an empty row
	/// switched off.
	/// </summary>
	UIWidthHeight _uiWidthHeight;
	
	ProduceInfo _produceInfo;

    public int price;
	
	void Awake()
	{
        btnProducing.GetComponent<NGUIClick>().onClick += Select;

        btnFinish.transform.Find("ball2_finish_button").GetComponent<NGUIClick>().onClick += FinishAll;

        _uiWidthHeight = GetComponent<UIWidthHeight>();
		_produceInfo = GameController.GetInstance().GlobalModel.GetProducrInfo(ballId);
		if(_produceInfo.count > 0)
		{
			_uiWidthHeight.isVisible = true;
			lbBallCount.text = "x" + _produceInfo.count;
		}
		else
		{
			_uiWidthHeight.isVisible = false;
		}
		
		EventManager.Instance.Register<ProduceInfo>(UpdateCount);

	}
	
	private void UpdateCount(ProduceInfo produceInfo)
	{
		if(produceInfo.id.Equals(ballId))
		{
			if(produceInfo.count > 0)
			{
				lbBallCount.text = "x" + produceInfo.count;
				_uiWidthHeight.isVisible = true;
                gameObject.SetActiveRecursively(true);

                // Outside the tutorial, a changed count collapses the finish button.
                if (!transform.parent.name.Equals("tutorial_panel"))
                {
                    Unselect();
                }
			}
			else
			{
				_uiWidthHeight.isVisible = false;
                gameObject.SetActiveRecursively(false);
				// The emptied row is deactivated, so the list lays itself out again.
				uiList.RepositionLater();
			}
		}
	}

    void Select(GameObject go, object obj)
    {
        // Tapping the row toggles the finish button; opening it first closes every other tile's
        // selection.
        if (btnFinish.active)
        {
            Unselect();
        }
        else
		{
			ballFactory.UnSelectAllButtons();
			
			btnFinish.SetActiveRecursively(true);
		}

		
		//Flurry
		FlurryLogger.Instance.btn_Ball(ballId+"_Produce");
    }
	
	public void Unselect()
	{
		btnFinish.SetActiveRecursively(false);
	}

   public void FinishBall(int count, int produceCount)
    {
        // Completes at most produceCount balls: count 5 with produceCount 3 completes 3.
        if (count >= produceCount)
        {
            DataMamager.Instance.CompleteBall(ballId, produceCount);
        }
        else
        {
            DataMamager.Instance.CompleteBall(ballId, count);
        }
    }

    public void FinishAll(GameObject go, object obj)
    {
        if (!DataMamager.Instance.IsGemEnough(price))
        {
            MainUIManager.Instance.BallToShop();
            return;
        }
        DataMamager.Instance.FinishAllBall(ballId, price);
        FlurryLogger.Instance.Gem_Spent("Finish Now", price.ToString());

        // Finishing during tutorial step 12 advances the tutorial to step 13.
        if (GameContext.Instance.tutorialstep == 12)
        {
            GameContext.Instance.tutorialstep = 13;
        }
    }

    public void SetTimeLeft(long timeLeft)
    {
        lbTimeLeft.text = WSTimer.TickFormat(timeLeft, 3);
        lbBallCount.text = "x" + GameController.GetInstance().GlobalModel.GetProducrInfo(ballId).count;

        if (transform.parent.name.Equals("tutorial_panel"))
        {
            // The tutorial row is always free and skips the cooldown price lookup.
            price = 0;
            btnFinish.transform.Find("ball2_num_gold").GetComponent<UILabel>().text = "FREE";
            return;
        }
        price = LoadingPanel.Instance.GetCooldownPrice((int)timeLeft);

        if (price == 0)
        {
            btnFinish.transform.Find("ball2_num_gold").GetComponent<UILabel>().text = "FREE";
        }
        else
        {
            btnFinish.transform.Find("ball2_num_gold").GetComponent<UILabel>().text = price.ToString();
        }
    }
	
	private void OnEnable()
	{
		Unselect();
		// Awake runs before this, so _uiWidthHeight is set; a row with nothing queued switches
		// itself back off.
		if(!_uiWidthHeight.isVisible)
		{
            gameObject.SetActiveRecursively(false);
		}
	}
	
	public void UpdateVisible()
	{
		OnEnable();
	}
	
	private void OnDestroy()
	{
		EventManager.Instance.Unregister<ProduceInfo>(UpdateCount);
	}
}
