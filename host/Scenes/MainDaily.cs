// The Main scene's bonus tab: the seven daily buttons, the free-ball collector, and the red dot and finger on the tab bar.
using UnityEngine;
using static Kit;

static class MainDaily
{
	public static void Build(MainUIManager ui, GameObject root)
	{
		GameObject p = ui.panelDaily = Panel("daily_panel", root, typeof(DailyBonus));
		DailyButton[] days = p.GetComponent<DailyBonus>().dailyBtns = new DailyButton[7];
		// Seven buttons, daily_day1 to daily_day7, with stringID Day1 to Day7.
		for (int i = 0; i < 7; i++)
		{
			string n = "daily_day" + (i + 1);
			DailyButton b = days[i] = C<DailyButton>(n, p, typeof(NGUIClick), typeof(TweenScale), typeof(UIStretch));
			GameObject g = b.gameObject;
			b.stringID = "Day" + (i + 1);
			TweenScale t = g.GetComponent<TweenScale>();
			// The scale tween starts off and, once enabled, ping-pongs toward 1.1 on each axis.
			t.enabled = false; t.style = UITweener.Style.PingPong; t.to = Vector3.one * 1.1f;
			g.GetComponent<UIStretch>().relativeSize = new Vector2(0.25f, 0.15f);
			b.btnBg = Sp(n + "_bg", g, "putongH");
			b.lightBg = Sp(n + "_light", g, "daily_light3");
			Lb(n + "_title", g, "Day " + (i + 1));
			b.rewardPic = Sp(n + "_pic", g);
			// Index 1, the second day, gets the skill_03 sprite; every other day gets
			// collector_01.
			b.rewardSpecial = Sp(n + "_special", g, i == 1 ? "skill_03" : "collector_01");
			b.rewardCount = Lb(n + "_count", g);
			b.imgClaimed = Lb(n + "_claimed", g, "CLAIMED").gameObject;
		}
		DailyBallCollect c = C<DailyBallCollect>("daily_ball_collect", p, typeof(NGUIClick), typeof(UISprite));
		GameObject cg = c.gameObject;
		c.ballCount = Lb("daily_ball_count", cg, "x0");
		c.lbTimeTitle = Lb("daily_ball_timetitle", cg, "Next ball in");
		c.nextTime = Lb("daily_ball_nexttime", cg);
		c.lbFinish = Lb("daily_ball_finish", cg, "FULL");
		// Tabs must already be filled: the red dot goes on Tabs[0], the shop tab captioned Bonus,
		// and the finger label on Tabs[2], the play tab.
		Lb("main_page_shop_new", Sp("main_page_shop_red", ui.Tabs[0], "red", typeof(DailyRed)).gameObject, "!");
		Lb("main_page_finger", ui.Tabs[2], "(finger)", typeof(MainFinger));
	}
}
