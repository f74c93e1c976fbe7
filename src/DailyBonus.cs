/*
 * Awake advances the daily login bonus when the stored last login is not on the current platform
 * day. Each enable marks the first dailycount buttons active and then redraws every button.
 */
using UnityEngine;
using jalriNor.Cs;

public class DailyBonus : MonoBehaviour
{
	public DailyButton[] dailyBtns;
	
	private void Awake ()
	{

		UpdateDailyInfo();
	}
	
	void Start ()
	{
        for (int i = 0; i < dailyBtns.Length; i++)
		{
			dailyBtns[i].UpdateButton();
		}
	}

	private void UpdateDailyInfo()
	{
		// With no platform login time the day check cannot run, so nothing is advanced.
		if (WSTimer.loginPlatTime <= 0)
		{
			return;
		}

		long time = WSTimer.loginPlatTime;
		if (!WSTimer.IsPlatToday(Singleton<GameContext>.Instance.lastlogintime))
		{
			Singleton<GameContext>.Instance.showdaily = true;
			DataMamager.Instance.UpdateDailyBonus(Singleton<GameContext>.Instance.dailycount + 1, time);
		}
	}

	private void UpdateAllButton()
	{
		for (int i = 0; i < dailyBtns.Length; i++)
		{
			if (i < Singleton<GameContext>.Instance.dailycount)
			{
				dailyBtns[i].IsActive = true;
			}
			dailyBtns[i].UpdateButton();
		}
	}

	private void OnEnable()
	{
		UpdateAllButton();
	}
}
