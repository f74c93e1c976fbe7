/*
 * Drives the star-progress reward widget. It reads the current stars and the pending star reward
 * from the global model, draws the count, bar and glow, and handles taps on the reward icon. A tap
 * collects the reward once enough stars are held; otherwise it opens a preview of the reward.
 * UpdateStars runs on Start, on every enable and after each collection, so CollectReward checks
 * values from the latest refresh.
 */
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.Unity;


public class ChallengeReward : MonoBehaviour
{
	public UILabel lbProgress;
	
	public UISprite reward;
	
	public UIStretch progress;
	
	public FlashBox flashBox;
	
	private StarReward _starReward;
	
	private int curNum;
	
	private int maxNum;
	
	void Start ()
	{
		UpdateStars();
		reward.GetComponent<NGUIClick>().onClick += CollectReward;
	}
	
	void OnEnable()
	{
		UpdateStars();
	}
	
	private void UpdateStars()
	{
		maxNum = GameController.GetInstance().GlobalModel.GetMaxStarNum();
		curNum = GameController.GetInstance().GlobalModel.GetCurStarNum();
		// The reward is looked up by the star count stored at the previous collection; with no
		// match the method returns and the widgets keep their old values.
		_starReward = GameController.GetInstance().GlobalModel.GetStarReward(Singleton<GameContext>.Instance.star_reward_num);
		if (_starReward == null)
			return;
		lbProgress.text = curNum + "/[FBB71D]" + _starReward.star_count;
		
		// The ratio is clamped to 0..1 and then scaled by 0.983 for the bar width; 12 of 20 stars
		// gives 0.6 * 0.983 = 0.5898.
		progress.relativeSize.x = Mathf.Clamp(curNum * 1.0f / _starReward.star_count, 0, 1) * 0.983f;
		flashBox.EnableLight(curNum >= _starReward.star_count);
	}
	
	private void CollectReward(GameObject go, object obj)
	{
		if (_starReward != null && curNum >= _starReward.star_count)
		{
			DataMamager.Instance.CollectReward(_starReward);
			// Storing this reward's threshold changes the key that the next UpdateStars passes to
			// GetStarReward.
			Singleton<GameContext>.Instance.star_reward_num = _starReward.star_count;
			UpdateStars();
		}
		else if (_starReward != null)
		{
			
			// Threshold not reached: the item type is picked by the first of skill, ball, wall or
			// tower found in item_id. An owned item, or a skill, wall or tower on a system below
			// mid level, previews as gems worth 80% of its price in integer math, e.g. 25 * 8 / 10
			// = 20.
			if (_starReward.item_id.Contains("skill"))
			{
				if (SkillUtils.IsSkillUnlock(_starReward.item_id) || !SysInfoManager.IsSysLevelHighOrMid)
				{
					ItemInfo itemInfo = GameController.GetInstance().GlobalModel.GetItemInfo(_starReward.item_id);
					int num = itemInfo.price_count * 8 / 10;
					SingletonScript<RewardFloatPanel>.Instance.ShowRewardPre("gem", "gem2", num, lbProgress.text,
						progress.relativeSize.x);
				}
				else
				{
					SingletonScript<RewardFloatPanel>.Instance
						.ShowRewardPre("skill", SkillUtils.GetSkillIcon(_starReward.item_id), 1, lbProgress.text,
							progress.relativeSize.x);
				}
			}
			else if (_starReward.item_id.Contains("ball"))
			{
				// Ball info is keyed by the first seven characters of item_id, and unlike the
				// other branches the system level is not checked here.
				BallInfo ballInfo = GameController.GetInstance().GlobalModel.GetBallInfo(_starReward.item_id.Substring(0, 7));
				if (ballInfo.unlock)
				{
					ItemInfo itemInfo = GameController.GetInstance().GlobalModel.GetItemInfo(_starReward.item_id);
					int num = itemInfo.price_count * 8 / 10;
					SingletonScript<RewardFloatPanel>.Instance.ShowRewardPre("gem", "gem2", num, lbProgress.text,
						progress.relativeSize.x);
				}
				else
				{
					SingletonScript<RewardFloatPanel>.Instance
						.ShowRewardPre("ball", BallUtils.GetBallIconByLevel(BallUtils.GetBallLevelById(_starReward.item_id.Substring(0,7))), 1,
							lbProgress.text, progress.relativeSize.x);
				}
			}
			else if (_starReward.item_id.Contains("wall"))
			{
				Building building = GameController.GetInstance().GlobalModel.GetBuilding(_starReward.item_id);
				if (building.unlock || !SysInfoManager.IsSysLevelHighOrMid)
				{
					ItemInfo itemInfo = GameController.GetInstance().GlobalModel.GetItemInfo(_starReward.item_id);
					int num = itemInfo.price_count * 8 / 10;
					SingletonScript<RewardFloatPanel>.Instance.ShowRewardPre("gem", "gem2", num, lbProgress.text,
						progress.relativeSize.x);
				}
				else
				{
					SingletonScript<RewardFloatPanel>.Instance.ShowRewardPre("building",_starReward.item_id,
						1, lbProgress.text, progress.relativeSize.x);
				}
			}
			else if (_starReward.item_id.Contains("tower"))
			{
				Building building = GameController.GetInstance().GlobalModel.GetBuilding(_starReward.item_id);
				if (building.unlock || !SysInfoManager.IsSysLevelHighOrMid)
				{
					ItemInfo itemInfo = GameController.GetInstance().GlobalModel.GetItemInfo(_starReward.item_id);
					int num = itemInfo.price_count * 8 / 10;
					SingletonScript<RewardFloatPanel>.Instance.ShowRewardPre("gem", "gem2", num, lbProgress.text,
						progress.relativeSize.x);
				}
				else
				{
					SingletonScript<RewardFloatPanel>.Instance
						.ShowRewardPre("building",_starReward.item_id, 1, lbProgress.text, progress.relativeSize.x);
				}
			}
		}
	}
}
