/*
 * One day's tile in the daily login bonus. Awake loads its reward info by stringID and fills in
 * the icon and count. UpdateButton, called by the owning panel and after a claim, picks the look
 * from the platform login time, the claimed flag and IsActive. A tap claims the reward only when
 * the tile is active and unclaimed and a platform login time exists.
 */
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.Unity;

public class DailyButton : MonoBehaviour
{
	public string stringID;

	public UISprite btnBg;

	public GameObject imgClaimed;

	public UILabel rewardCount;

	public UISprite rewardPic;
	
	public UISprite lightBg;
	
	public UISprite rewardSpecial;

	private DailyRewardInfo dailyRewardInfo;

	private bool isActive;

	private TweenScale _tweenScale;
	private UIStretch _uiStretch;

	private Vector2 initStretch;

	public bool IsActive
	{
		get { return isActive; }
		set { isActive = value; }
	}

	private void Awake()
	{
		GetComponent<NGUIClick>().onClick += ClickButton;
		dailyRewardInfo = GameController.GetInstance().GlobalModel.GetDailyInfo(stringID);
		rewardCount.text = dailyRewardInfo.reward_count.ToString();
		rewardPic.spriteName = dailyRewardInfo.icon;
        _tweenScale = GetComponent<TweenScale>();
        _uiStretch = GetComponent<UIStretch>();
		// Saved so the plain and claimed looks can put the stretch back to its starting size once
		// the scale tween is turned off.
		initStretch = _uiStretch.relativeSize;
	}

	public void UpdateButton()
	{
		// Returns early when no reward info was found for stringID.
		if (dailyRewardInfo == null)
		{
			return;
		}
		// On high or mid systems, Day2 and Day7 can show a special reward in place of the normal
		// one: the smash skill while skill_03 is locked or showdailyskill is set, and the gem
		// collector while collector_01 is locked or showdailybuilding is set.
		if (stringID.Equals("Day2"))
		{
			if (!SysInfoManager.IsSysLevelHighOrMid)
			{
				rewardPic.gameObject.SetActiveRecursively(true);
				rewardSpecial.gameObject.SetActiveRecursively(false);
				rewardCount.text = dailyRewardInfo.reward_count.ToString();
			}
			else
			{
				rewardPic.gameObject.SetActiveRecursively(Singleton<GameContext>.Instance.skill_03_unlock && !Singleton<GameContext>.Instance.showdailyskill);
				rewardSpecial.gameObject.SetActiveRecursively(!Singleton<GameContext>.Instance.skill_03_unlock || Singleton<GameContext>.Instance.showdailyskill);
				if (!Singleton<GameContext>.Instance.skill_03_unlock || Singleton<GameContext>.Instance.showdailyskill)
				{
					rewardCount.text = "SKILL:SMASH";
				}
				else
				{
					rewardCount.text = dailyRewardInfo.reward_count.ToString();
				}
			}
			
		}
		if (stringID.Equals("Day7"))
		{
			if (!SysInfoManager.IsSysLevelHighOrMid)
			{
				rewardPic.gameObject.SetActiveRecursively(true);
				rewardSpecial.gameObject.SetActiveRecursively(false);
				rewardCount.text = dailyRewardInfo.reward_count.ToString();
			}
			else
			{
				Building building = GameController.GetInstance().GlobalModel.GetBuilding("collector_01");
				rewardPic.gameObject.SetActiveRecursively(building.unlock && !Singleton<GameContext>.Instance.showdailybuilding);
				rewardSpecial.gameObject.SetActiveRecursively(!building.unlock || Singleton<GameContext>.Instance.showdailybuilding);
				if (!building.unlock || Singleton<GameContext>.Instance.showdailybuilding)
				{
					rewardCount.text = "GEM COLLECTOR";
				}
				else
				{
					rewardCount.text = dailyRewardInfo.reward_count.ToString();
				}
			}
			
		}
		
		// There are three looks. No platform login time and unclaimed-but-inactive share the plain
		// look, claimed shows the claimed mark, and active unclaimed highlights the tile and runs
		// the scale tween.
		if (WSTimer.loginPlatTime <= 0)
		{
			btnBg.spriteName = "putongH";
			lightBg.spriteName = "daily_light3";
			imgClaimed.SetActiveRecursively(false);
			_tweenScale.enabled = false;
			_uiStretch.relativeSize = initStretch;
		}
		else
		{
			if (dailyRewardInfo.claimed)
			{
				btnBg.spriteName = "putong";
				lightBg.spriteName = "daily_light2";
				imgClaimed.SetActiveRecursively(true);
				_tweenScale.enabled = false;
				_uiStretch.relativeSize = initStretch;
			}
			else
			{
				if (isActive)
				{
					btnBg.spriteName = "dailyY";
					lightBg.spriteName = "daily_light1";
					imgClaimed.SetActiveRecursively(false);
					_tweenScale.enabled = true;
				}
				else
				{
					btnBg.spriteName = "putongH";
					lightBg.spriteName = "daily_light3";
					imgClaimed.SetActiveRecursively(false);
					_tweenScale.enabled = false;
					_uiStretch.relativeSize = initStretch;
				}
				
			}
		}
		
	}

	public void ClickButton(GameObject go, object obj)
	{
		if (WSTimer.loginPlatTime <= 0)
		{
			return;
		}
		if (!dailyRewardInfo.claimed && isActive)
		{
			// The reward is marked claimed locally before DataMamager.ClaimDailyBonus is called,
			// so the UpdateButton right after already draws the claimed look.
			dailyRewardInfo.claimed = true;
			DataMamager.Instance.ClaimDailyBonus(dailyRewardInfo);
			
			UpdateButton();
			EventManager.Instance.Post("DailyRed");
			
			Singleton<FlurryLogger>.Instance.Daily_Reward(dailyRewardInfo.id);
			EventManager.Instance.Post("MainFinger");
		}
	}
}
