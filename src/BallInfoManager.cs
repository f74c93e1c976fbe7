/*
 * Shows the detail panel for one ball, reading everything from the BallButton it points at. Its
 * produce, use and unlock buttons forward to that tile's handlers, so prices, gem checks and shop
 * redirects are the tile's. The panel refreshes its labels each time it is enabled.
 */
using UnityEngine;
using jalriNor.Excel;

public class BallInfoManager : MonoBehaviour {

	public BallButton ballButton;

	public UISprite ballPic;
	public UILabel lbLevel;
	public UILabel lbName;
	public UILabel lbDamage;
	public UILabel lbSpeed;
	public UILabel lbDescription;
	
	public UILabel lbProducePrice;
	public UILabel lbUnlockPrice;
	public UILabel lbUse;
	
	public GameObject btnProduce;
	public GameObject btnUse;
	public GameObject btnUnlock;
	public GameObject lbLocked;
	
	public MainUIManager mainUIManager;

	void Awake () 
	{
        btnProduce.GetComponent<NGUIClick>().onClick += Produce;
        btnUnlock.GetComponent<NGUIClick>().onClick += Unlock;
        btnUse.GetComponent<NGUIClick>().onClick += Use;
    }

	private void Produce(GameObject go, object obj)
	{
		// With no tile assigned, these buttons do nothing.
		if(ballButton)
		{
			ballButton.Produce(go, obj);
		}
	}
	
	private void Use(GameObject go, object obj)
	{
		if(ballButton)
		{
			ballButton.UseBall(go, obj);
			// The panel closes after using, so it is not redrawn with the new in-use state.
			mainUIManager.CloseBallInfo();
		}
	}
	
	private void Unlock(GameObject go, object obj)
	{
		if(ballButton)
		{
			ballButton.UnLock(go, obj);
			// Redraws because a successful unlock swaps the locked label and unlock button for the
			// produce and use buttons.
			UpdateUI();
		}
	}
	
	private void UpdateUI()
	{
		if(ballButton == null)
			return;
		ballPic.spriteName = BallUtils.GetBallIconByLevel(ballButton.ballLevel);
		// Reads "level 3" for a tile whose ballLevel is 3.
		lbLevel.text = "level " + ballButton.ballLevel;
		lbName.text = ballButton._ballInfo.name;
		lbDamage.text = ballButton._ballInfo.damage.ToString();
		lbSpeed.text = ballButton._ballInfo.max_speed.ToString();
		lbDescription.text = ballButton._produceItemInfo.tips;
		lbProducePrice.text = ballButton._produceItemInfo.price_count.ToString();
		lbUnlockPrice.text = ballButton._itemInfo.price_count.ToString();
		lbLocked.SetActiveRecursively(!ballButton._ballInfo.unlock);
		btnUnlock.SetActiveRecursively(!ballButton._ballInfo.unlock);
		btnProduce.SetActiveRecursively(ballButton._ballInfo.unlock);
		btnUse.SetActiveRecursively(ballButton._ballInfo.unlock);
		if(BallUtils.GetCurBallId().Equals(ballButton.ballId))
		{
			lbUse.text = "USING";
		}
		else
		{
			lbUse.text = "USE";
		}
	}
	
	private void OnEnable()
	{
		UpdateUI();
	}
}
