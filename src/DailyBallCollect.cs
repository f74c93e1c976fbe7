/*
 * Accrues free balls over time: one ball per IntervalTime seconds since the stored last-collect
 * time, up to five, shown as a count plus a countdown to the next one. UpdateUI derives the count
 * and the remaining time from GameContext.lastcollecttime. The CountDown coroutine ticks that time
 * down each second and calls UpdateUI again at the end, and a tap grants the accrued balls and
 * moves the stored time forward.
 */
using System.Collections;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Unity;

public class DailyBallCollect : MonoBehaviour {
    public int IntervalTime = 360;
    
    public UILabel ballCount;

    public UILabel nextTime;

    public UILabel lbTimeTitle;

    public UILabel lbFinish;

    private long time;

    private int num;

    private UISprite _uiSprite;

    private void Awake()
    {
        GetComponent<NGUIClick>().onClick += ClickButton;
        _uiSprite = GetComponent<UISprite>();
    }

    public void ClickButton(GameObject go, object obj)
    {
        if (num <= 0)
        {
            return;
        }
        DataMamager.Instance.AddBall(1, num);
        SingletonScript<RewardFloatPanel>.Instance.ShowReward("ball", "ball_icon1", num);
		Singleton<FlurryLogger>.Instance.Time_Reward(num.ToString ());
        num = 0;
        if (time > 0)
        {
            // Backdates the new collect time by the part of the current interval already elapsed,
            // so partial progress is kept: with IntervalTime 360 and 100 left, it is set 260
            // seconds before now and UpdateUI again shows 100 left.
            Singleton<GameContext>.Instance.lastcollecttime = WSTimer.CurrentTimeTicks() - (IntervalTime - time) * 10000000L;
        }
        else
        {
            Singleton<GameContext>.Instance.lastcollecttime = WSTimer.CurrentTimeTicks();
        }
        UpdateUI();
        EventManager.Instance.Post("DailyRed");
    }

    private void UpdateUI()
    {
        long lasttime = Singleton<GameContext>.Instance.lastcollecttime;
        long nowTime = WSTimer.CurrentTimeTicks();
        // Elapsed ticks are divided by 10,000,000 into the unit the rest of the class counts as
        // seconds; for example, 800 gives num 2 and 360 - 80 = 280 left.
        long ts = (nowTime - lasttime) / 10000000L;

        num = (int)(ts / (IntervalTime));
        // A negative count means the stored time is later than now; it is reset to now and a full
        // interval is counted down.
        if (num < 0)
        {
            Singleton<GameContext>.Instance.lastcollecttime = WSTimer.CurrentTimeTicks();
            ballCount.text = "x0";
            time = IntervalTime;
            StartCoroutine("CountDown");
            lbFinish.gameObject.SetActiveRecursively(false);
            lbTimeTitle.gameObject.SetActiveRecursively(true);
            nextTime.gameObject.SetActiveRecursively(true);

            _uiSprite.color = new Color(100.0f/255, 80.0f/255, 80.0f/255, 1);
            return;
        }
        if (num > 0)
        {
            _uiSprite.color = Color.white;
        }
        else
        {
            _uiSprite.color = new Color(100.0f / 255, 80.0f / 255, 80.0f / 255, 1);
        }
        
        // At the cap, collection stops accruing, so the countdown is stopped, no partial interval
        // is left, and the "finished" label is shown.
        if (num >= 5)
        {
            num = 5;
            time = 0;
            ballCount.text = "x5";
            nextTime.text = "00:00";
            StopCoroutine("CountDown");
        
            lbFinish.gameObject.SetActiveRecursively(true);
            lbTimeTitle.gameObject.SetActiveRecursively(false);
            nextTime.gameObject.SetActiveRecursively(false);
        }
        else
        {
            ballCount.text = "x" + num.ToString();
            time = IntervalTime - (ts % (IntervalTime));
            StopCoroutine("CountDown");
            StartCoroutine("CountDown");
            lbFinish.gameObject.SetActiveRecursively(false);
            lbTimeTitle.gameObject.SetActiveRecursively(true);
            nextTime.gameObject.SetActiveRecursively(true);
        }
    }

    void OnEnable()
    {
        UpdateUI();
    }

    IEnumerator CountDown()
    {
        // The loop runs time + 1 times, one second apart, so the last tick shows zero before
        // TimeUp recomputes the state.
        while (time >= 0)
        {
            yield return new WaitForSeconds(1);
            nextTime.text = WSTimer.TickFormat(time, 2);
            time--;
        }
        TimeUp();
    }

    private void TimeUp()
    {
        UpdateUI();
    }
}
