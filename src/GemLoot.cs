/*
 * Shows the gem loot for a challenge level and hides itself on any other level. Start reads the
 * challenge info from the current scene parameters, and later GemLootNum events posted through
 * EventManager replace the number. Every shown value is doubled while double_gem is set.
 */
using System;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Unity.Scenes;

public class GemLoot : MonoBehaviour
{
	public UILabel lbNum;
	public UILabel lbLoot;
	
	private void Awake()
	{
		EventManager.Instance.Register<GemLootNum>(SetGemLoot);
		if (Singleton<GameContext>.Instance.double_gem)
		{
			lbNum.color = Color.yellow;
		}
	}

	void Start ()
	{
		MySceneParam mySceneParam = Singleton<SceneManager>.Instance.GetSceneParam(Singleton<SceneManager>.Instance.GetCurrentSceneName()) as MySceneParam;
		if (mySceneParam == null)
		{
			return;
		}
		if (mySceneParam.LevelParam.Equals("ChallengeMap"))
		{
			gameObject.SetActiveRecursively(true);
			jalriNor.Excel.ChallengeInfo challengeInfo = mySceneParam.Obj as jalriNor.Excel.ChallengeInfo;
			if (challengeInfo != null)
			{
				// A reward of 0 shows reward_complete and leaves the loot caption unchanged;
				// otherwise reward is shown, e.g. 15 becomes 30 with DOUBLE LOOT when double_gem
				// is set.
				if (challengeInfo.reward == 0)
				{
					if (Singleton<GameContext>.Instance.double_gem)
					{
						lbNum.text = (challengeInfo.reward_complete * 2).ToString();
					}
					else
					{
						lbNum.text = challengeInfo.reward_complete.ToString();
					}
				}
				else
				{
					if (Singleton<GameContext>.Instance.double_gem)
					{
						lbNum.text = (challengeInfo.reward * 2).ToString();
						lbLoot.text = "DOUBLE LOOT";
					}
					else
					{
						lbNum.text = challengeInfo.reward.ToString();
						lbLoot.text = "AVAILABLE LOOT";
					}
				}
			}
			
		}
		else
		{
			gameObject.SetActiveRecursively(false);
		}
		
	}

	public void SetGemLoot(GemLootNum lootNum)
	{
		if (Singleton<GameContext>.Instance.double_gem)
		{
			lbNum.text = (lootNum.num*2).ToString();
		}
		else
		{
			lbNum.text = lootNum.num.ToString();
		}
	}

	private void OnDestroy()
	{
		// Removes the handler added in Awake so EventManager stops calling into this destroyed
		// object.
		EventManager.Instance.Unregister<GemLootNum>(SetGemLoot);
	}

	public class GemLootNum
	{
		public int num;

		public GemLootNum(int num)
		{
			this.num = num;
		}
	}
}
