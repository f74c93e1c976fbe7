using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity;

/// <summary>
/// The map editor's unlock prompt: btnUnlock shows the gem price of a locked building, and tapping
/// it buys the building (or opens the shop when gems are short).
/// </summary>
public class UnlockButton : SingletonScript<UnlockButton>
{
	public GameObject btnUnlock;
	public UILabel lbPrice;

	private Building _building;
	private int _price;

	public override void Awake()
	{
		base.Awake();
		UIEventListener.Get(btnUnlock).onClick += Unlock;
		btnUnlock.SetActiveRecursively(false);
	}

	public void ShowUnlock(Building building)
	{
		_building = building;
		_price = GameController.GetInstance().GlobalModel.GetItemInfo(building.id).price_count;
		lbPrice.text = _price.ToString();
		btnUnlock.SetActiveRecursively(true);
	}

	private void Unlock(GameObject go)
	{
		if (!DataMamager.Instance.IsGemEnough(_price))
		{
			BtnManager.Instance.shopPanel.SetActiveRecursively(true);
			BtnManager.Instance.shopPanel.GetComponent<UpdateSpecial>().UpdateUI();
			return;
		}
		DataMamager.Instance.UnlockBuilding(_building.id, _price);
		FlurryLogger.Instance.Gem_Spent("Unlock Building", _price.ToString());
		btnUnlock.SetActiveRecursively(false);
		// The tile of this building is selected at once (ClickBrick.RefreshLock).
		(FindObjectOfType(typeof(UIBricks)) as UIBricks).RefreshLock(_building);
	}
}
