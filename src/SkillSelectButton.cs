/*
 * Drives one skill tile on the factory screen: an unselected picture, a selected picture with
 * unlock or use buttons, an info icon and in-use markers. Selecting goes through BallFactoryUI so
 * only one tile is open at a time; Unselect redraws the closed layout through UpdateUsing, which
 * also runs on every GameContext event. Unlocking and using go straight to DataMamager, and both
 * leave the tile closed afterwards.
 */
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Cs;
using jalriNor.Unity;

public class SkillSelectButton : MonoBehaviour
{
	
	public string skillName;
	public GameObject btnUse;
    public GameObject btnUlock;
    public UISprite selectPic;
    public UISprite unselectPic;
    public UILabel unlockPrice;
	public GameObject imgLock;
    public BallFactoryUI ballFactory;

	/// <summary>
	/// Price row for this skill, cached in Awake; UnlockSkill charges its price_count.
	/// </summary>
	private ItemInfo _itemInfo;
	
	public GameObject imgBg1;
	public GameObject imgBg2;
	public GameObject imgBg3;
	public GameObject imgInfo;
	public GameObject lbUsing;
	public GameObject imgUsing;

	void Awake()
	{
        btnUse.GetComponent<NGUIClick>().onClick += UseSkill;

        btnUlock.GetComponent<NGUIClick>().onClick += UnlockSkill;

        unselectPic.GetComponent<NGUIClick>().onClick += Select;

        selectPic.GetComponent<NGUIClick>().onClick += Unselect;

        imgInfo.GetComponent<NGUIClick>().onClick += ShowInfo;

		_itemInfo = GameController.GetInstance().GlobalModel.GetItemInfo(skillName);
		unlockPrice.text = _itemInfo.price_count.ToString();
		
		imgLock.SetActiveRecursively(!SkillUtils.IsSkillUnlock(skillName));

		EventManager.Instance.Register<GameContext>(UpdateUsing);
	}
	
	/// <summary>
	/// Opened layout: unlock button and locked icons for a locked skill, use button and normal
	/// icons once unlocked, with imgBg3 or imgBg2 to match.
	/// </summary>
	private void UpdateUI()
	{
		bool isUnlock = SkillUtils.IsSkillUnlock(skillName);
		btnUlock.SetActiveRecursively(!isUnlock);
		btnUse.SetActiveRecursively(isUnlock);
		imgLock.SetActiveRecursively(!isUnlock);
		if(!isUnlock)
		{
			selectPic.spriteName = SkillUtils.GetSkillLockedIconSelect(skillName);
			unselectPic.spriteName = SkillUtils.GetSkillLockedIconUnselect(skillName);
		}
		else
		{
			selectPic.spriteName = SkillUtils.GetSkillIconSelect(skillName);
			unselectPic.spriteName = SkillUtils.GetSkillIcon(skillName);
		}
		
		imgBg1.SetActiveRecursively(false);
		imgBg2.SetActiveRecursively(isUnlock);
		imgBg3.SetActiveRecursively(!isUnlock);
	}
	
	private void Select(GameObject go, object obj)
	{
        // When SysInfoManager.IsSysLevelHighOrMid is false the tile does not open and shows a
        // "Coming soon!" notice instead.
        if (!SysInfoManager.IsSysLevelHighOrMid)
        {
            LoadingPanel.Instance.floatNotify.ShowFloatNotify("Coming soon!");
            return;
        }
		ballFactory.UnSelectAllButtons();
		selectPic.gameObject.SetActiveRecursively(true);
        unselectPic.gameObject.SetActiveRecursively(false);
		UpdateUI();
      
        // The skill already in use reverts to the unselected picture with imgBg1 and no use
        // button, since there is nothing to switch to.
        if(SkillUtils.GetCurSkillName().Equals(skillName) && SkillUtils.IsCurSkillUnlock())
		{
			selectPic.gameObject.SetActiveRecursively(false);
	        unselectPic.gameObject.SetActiveRecursively(true);
			btnUse.SetActiveRecursively(false);
			
			imgBg1.SetActiveRecursively(true);
			imgBg2.SetActiveRecursively(false);
			imgBg3.SetActiveRecursively(false);
		}
		
		imgInfo.SetActiveRecursively(true);
		
		//Flurry
		FlurryLogger.Instance.btn_Ball(skillName);
		
		imgUsing.SetActiveRecursively(false);
   }
	
	private void Unselect(GameObject go, object obj)
	{
		//Flurry
		FlurryLogger.Instance.btn_Ball(skillName);
		
		Unselect();
	}
	
	public void Unselect()
	{
		// The closed layout is the same redraw that GameContext events trigger.
		UpdateUsing(GameContext.Instance);
	}
	
	private void UseSkill(GameObject go, object obj)
	{
        DataMamager.Instance.UseSkill(skillName);
		Unselect();
    }
	
	private void UnlockSkill(GameObject go, object obj)
	{
		if(!DataMamager.Instance.IsGemEnough(_itemInfo.price_count))
		{
			MainUIManager.Instance.BallToShop();
			return;
		}
		DataMamager.Instance.UnlockSkill(skillName, _itemInfo.price_count);
        // Unlocking also makes the skill current before the tile closes.
        DataMamager.Instance.UseSkill(skillName);
		
		FlurryLogger.Instance.Gem_Spent("Unlock Skill", _itemInfo.price_count.ToString());
		Unselect();
    }
	
	private void ShowInfo(GameObject go, object obj)
	{
		MainUIManager.Instance.ShowSkillInfo(skillName);
	}

	private void OnEnable()
	{
		// Each time the tile becomes active it starts closed.
		Unselect();
	}
	
	private void UpdateUsing(GameContext gameContext)
	{
		if(SkillUtils.IsSkillUnlock(skillName))
		{
			lbUsing.SetActiveRecursively(SkillUtils.GetCurSkillName().Equals(skillName));
			// unselectPic.active is read before it is switched on below, so imgUsing shows only if
			// the unselected picture was already active on entry.
			imgUsing.SetActiveRecursively(SkillUtils.GetCurSkillName().Equals(skillName) && unselectPic.active);
		}
		else
		{
			lbUsing.SetActiveRecursively(false);
			imgUsing.SetActiveRecursively(false);
		}
		selectPic.gameObject.SetActiveRecursively(false);
		btnUlock.SetActiveRecursively(false);
		btnUse.SetActiveRecursively(false);
        unselectPic.gameObject.SetActiveRecursively(true);
		imgLock.SetActiveRecursively(!SkillUtils.IsSkillUnlock(skillName));
		
		if(!SkillUtils.IsSkillUnlock(skillName))
		{
			selectPic.spriteName = SkillUtils.GetSkillLockedIconSelect(skillName);
			unselectPic.spriteName = SkillUtils.GetSkillLockedIconUnselect(skillName);
		}
		else
		{
			selectPic.spriteName = SkillUtils.GetSkillIconSelect(skillName);
			unselectPic.spriteName = SkillUtils.GetSkillIcon(skillName);
		}
		
		imgBg1.SetActiveRecursively(false);
		imgBg2.SetActiveRecursively(false);
		imgBg3.SetActiveRecursively(false);
		imgInfo.SetActiveRecursively(false);
	}
	
	private void OnDestroy()
	{
		// Matches the Register in Awake so the event manager drops this handler.
		EventManager.Instance.Unregister<GameContext>(UpdateUsing);
	}
	
}
