/*
 * Drives one ball's tile in the ball factory: it shows the tile's unselected or selected layout
 * and the lock and in-use markers, and handles the unlock, produce and use buttons. Awake reads
 * the ball's BallInfo and its two ItemInfo price rows once, wires the child buttons and subscribes
 * to BallInfo and GameContext events so the sprites redraw on changes. Selection is exclusive:
 * Select first asks BallFactoryUI to reset every tile, this one included, and only then shows its
 * own selected layout. Paid actions check gems with DataMamager first and send the player to the
 * shop when short.
 */
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Cs;
using jalriNor.Unity;

public class BallButton : MonoBehaviour
{
    public GameObject btnUnselect;
    public GameObject btnSelect;
    public GameObject btnUnlock;
    public GameObject btnExtra;

	public UISprite imgLock;
	public UILabel[] ballCounts;
	public UILabel unlockPrice;
	public UILabel producePrice;
	
	public string ballId;
	public int ballLevel;
	
	public BallFactoryUI ballFactory;
	public UIList uiList;
	
	public GameObject imgBg1;
	public GameObject imgBg2;
	public UISprite imgProduce;
	public GameObject imgUsing;
	
	/// <summary>
	/// Fetched once in Awake; every unlock check below reads this object's unlock flag.
	/// </summary>
	public BallInfo _ballInfo;
	/// <summary>
	/// Unlock price row, looked up under the ball id plus "_unlock"; _produceItemInfo is the row
	/// under the bare ball id and holds the build price.
	/// </summary>
	public ItemInfo _itemInfo;
	public ItemInfo _produceItemInfo;
	
	public UISprite imgSelect;
	public UISprite imgUnselect;
	public UISprite ballSelect;
	public UISprite ballUnselect;
	
	void Awake()
	{
        _ballInfo = GameController.GetInstance().GlobalModel.GetBallInfo(ballId);
        _itemInfo = GameController.GetInstance().GlobalModel.GetItemInfo(ballId+"_unlock");

        // The click targets are children found by name under each state object, so these names
        // must match the scene hierarchy.
        btnUnselect.transform.Find("ball2_xuan").GetComponent<NGUIClick>().onClick += Select;
		btnSelect.transform.Find("ball2_teshu").GetComponent<NGUIClick>().onClick += Unselect;
		btnUnlock.transform.Find("ball2_unlock").GetComponent<NGUIClick>().onClick += UnLock;

        btnExtra.transform.Find("ball2_producepanel/ball2_producebutton").GetComponent<NGUIClick>().onClick += Produce;

        btnExtra.transform.Find("ball2_usepanel/ball2_usebutton").GetComponent<NGUIClick>().onClick += UseBall;

        // Both UpdateUI overloads below ignore their argument; they exist so UpdateUI matches each
        // event's handler signature.
        EventManager.Instance.Register<BallInfo>(UpdateUI);
		EventManager.Instance.Register<GameContext>(UpdateUI);

        unlockPrice.text = _itemInfo.price_count.ToString();
        _produceItemInfo = GameController.GetInstance().GlobalModel.GetItemInfo(ballId);
        // The tutorial panel's button shows a free build label instead of the build price.
        if (transform.parent.name.Equals("tutorial_panel"))
        {
            producePrice.text = "FREE";
        }
        else
        {
            producePrice.text = _produceItemInfo.price_count.ToString();
        }
		// UpdateUI sets sprites and counts; Unselect then puts the tile into its unselected
		// layout.
		UpdateUI();
		
		Unselect();
	}

	private void UpdateUI()
	{
		// Locked balls use the "_2" variants: for a level whose icon name is N, both ball sprites
		// become N plus "_2".
		imgLock.gameObject.SetActiveRecursively(!_ballInfo.unlock);
		if(_ballInfo.unlock)
		{
			imgSelect.spriteName = "teshu";
			imgUnselect.spriteName = "xuan";
			ballSelect.spriteName = BallUtils.GetBallIconByLevel(ballLevel) ;
			ballUnselect.spriteName = BallUtils.GetBallIconByLevel(ballLevel) ;
		}
		else
		{
			imgSelect.spriteName = "btn_te_2";
			imgUnselect.spriteName = "btn_ball_2";
			ballSelect.spriteName = BallUtils.GetBallIconByLevel(ballLevel)+"_2" ;
			ballUnselect.spriteName = BallUtils.GetBallIconByLevel(ballLevel)+"_2" ;
		}
		for(int i = 0; i < ballCounts.Length; i++)
		{
			ballCounts[i].text = "x" + BallUtils.GetBallCountByLevel(ballLevel);
		}

        // Reads each button's active flag, so it must run after button visibility is set; the
        // count badge shows only on an unlocked ball's visible button.
        btnUnselect.transform.Find("ball2_ball_num").gameObject.SetActiveRecursively(_ballInfo.unlock && btnUnselect.active);
        btnSelect.transform.Find("ball2_ball_num").gameObject.SetActiveRecursively(_ballInfo.unlock && btnSelect.active);
    }
	
	private void UpdateUI(BallInfo ballInfo)
	{
		UpdateUI();
	}
	
	private void UpdateUI(GameContext gameContext)
	{
		UpdateUI();
	}
	
	public void Select(GameObject go, object obj)
	{
		// The reset comes first because it also calls this tile's Unselect, which would otherwise
		// overwrite the lines after it.
		ballFactory.UnSelectAllButtons();
		btnUnselect.SetActiveRecursively(false);
		btnSelect.SetActiveRecursively(true);
		// A locked ball offers only the unlock button; an unlocked one shows the produce and use
		// panel instead.
		btnUnlock.SetActiveRecursively(!_ballInfo.unlock);
		btnExtra.SetActiveRecursively(_ballInfo.unlock);

        btnUnselect.transform.Find("ball2_ball_num").gameObject.SetActiveRecursively(_ballInfo.unlock && btnUnselect.active);
        btnSelect.transform.Find("ball2_ball_num").gameObject.SetActiveRecursively(_ballInfo.unlock && btnSelect.active);

        // imgBg1 with the btn_produce2 sprite marks a locked ball or the ball already in use; any
        // other unlocked ball gets imgBg2 with the produce sprite.
        if (!_ballInfo.unlock || BallUtils.GetCurBallId().Equals(ballId))
		{
			imgBg1.SetActiveRecursively(true);
			imgBg2.SetActiveRecursively(false);
			imgProduce.spriteName = "btn_produce2";
		}
		else
		{
			imgBg1.SetActiveRecursively(false);
			imgBg2.SetActiveRecursively(true);
			imgProduce.spriteName = "produce";
		}

        //Flurry
        FlurryLogger.Instance.btn_Ball(ballId);
    }
	
	private void Unselect(GameObject go, object obj)
	{
        //Flurry
        FlurryLogger.Instance.btn_Ball(ballId);

        Unselect();
	}
	
	/// <summary>
	/// Redraws the unselected layout from the current unlock state: only btnUnselect stays visible,
	/// both backgrounds are hidden, and imgUsing marks the ball in use. BallFactoryUI calls this on
	/// every tile whenever any tile is selected.
	/// </summary>
	public void Unselect()
	{
		imgLock.gameObject.SetActiveRecursively(!_ballInfo.unlock);
		if(_ballInfo.unlock)
		{
			imgSelect.spriteName = "teshu";
			imgUnselect.spriteName = "xuan";
			ballSelect.spriteName = BallUtils.GetBallIconByLevel(ballLevel) ;
			ballUnselect.spriteName = BallUtils.GetBallIconByLevel(ballLevel) ;
		}
		else
		{
			imgSelect.spriteName = "btn_te_2";
			imgUnselect.spriteName = "btn_ball_2";
			ballSelect.spriteName = BallUtils.GetBallIconByLevel(ballLevel)+"_2" ;
			ballUnselect.spriteName = BallUtils.GetBallIconByLevel(ballLevel)+"_2" ;
		}
		btnUnselect.SetActiveRecursively(true);
		btnSelect.SetActiveRecursively(false);
        btnExtra.SetActiveRecursively(false);
        btnUnlock.SetActiveRecursively(false);

        btnUnselect.transform.Find("ball2_ball_num").gameObject.SetActiveRecursively(_ballInfo.unlock && btnUnselect.active);
        btnSelect.transform.Find("ball2_ball_num").gameObject.SetActiveRecursively(_ballInfo.unlock && btnSelect.active);

        imgBg1.SetActiveRecursively(false);
        imgBg2.SetActiveRecursively(false);
        imgUsing.SetActiveRecursively(BallUtils.GetCurBallId().Equals(ballId));

    }
	
	public void UnLock(GameObject go, object obj)
	{
		// When gems are short the player is sent to the shop and nothing is unlocked or logged.
		if(!DataMamager.Instance.IsGemEnough(_itemInfo.price_count))
		{
			MainUIManager.Instance.BallToShop();
			return;
		}
		DataMamager.Instance.UnlockBall(ballId, _itemInfo.price_count);

        //Flurry
        FlurryLogger.Instance.Gem_Spent("Unlock Ball", _itemInfo.price_count.ToString());

         // Sets the level BallUtils maps to this ball id, not the ballLevel field.
         DataMamager.Instance.SetBallLevel(BallUtils.GetBallLevelById(ballId));

         // Redraws only if the unlock took effect; every button, as the ball in use changed too.
         if (_ballInfo.unlock)
         {
             ballFactory.UnSelectAllButtons();
         }
		
	}
	
	public void Produce(GameObject go, object obj)
	{
        // The tutorial copy of the tile builds for free without a gem check.
        ProduceInfo produce = GameController.GetInstance().GlobalModel.GetProducrInfo(ballId);
        // The count is reread from the same ProduceInfo after ProduceBall, so the two values show
        // whether this call queued the first ball.
        int oldCount = produce.count;
        if (transform.parent.name.Equals("tutorial_panel"))
        {
            DataMamager.Instance.ProduceBall(ballId, 0);
        }
        else
        {
            if (!DataMamager.Instance.IsGemEnough(_produceItemInfo.price_count))
            {
                MainUIManager.Instance.BallToShop();
                return;
            }
            DataMamager.Instance.ProduceBall(ballId, _produceItemInfo.price_count);

            //Flurry
            FlurryLogger.Instance.Gem_Spent("Produce", _produceItemInfo.price_count.ToString());
        }
            

        int count = produce.count;
        // Going from 0 to 1 is when this ball's production row appears, so the list is
        // repositioned; 2 to 3, for example, leaves the layout alone.
        if (oldCount == 0 && count == 1)
        {
            uiList.RepositionLater();
        }
        
	}
	
    public void UseBall(GameObject go, object obj)
    {
        // Makes this ball's level current, then redraws this tile in its selected layout through
        // Select.
        DataMamager.Instance.SetBallLevel(ballLevel);

        Select(go, obj); 
    }

	private void OnEnable()
	{
		// Each time the tile becomes active it returns to the unselected layout.
		Unselect();
	}
	
	void OnDestroy()
	{
		// Mirrors the two Register calls in Awake so the event manager drops these handlers when
		// the tile is destroyed.
		EventManager.Instance.Unregister<BallInfo>(UpdateUI);
		EventManager.Instance.Unregister<GameContext>(UpdateUI);
	}
}
