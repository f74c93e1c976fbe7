using UnityEngine;

public class DailyRed : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        EventManager.Instance.Register<string>(UpdateUI);
    }

    void UpdateUI(string str)
    {
        if (str.Equals("DailyRed"))
        {
            long lasttime = yX.Cs.Singleton<GameContext>.Instance.lastcollecttime;
            long currenttime = WSTimer.CurrentTimeTicks();

            // Ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds since the last
            // collect.
            long seconds = (currenttime - lasttime) / 10000000L;
            int balls = (int)(seconds / (60 * 6));

            // Shown once at least 360 seconds have passed (e.g. 400 s gives balls 1) or a daily
            // bonus is pending.
            if (balls > 0 || DataMamager.Instance.HasDailyBonus())
            {
                gameObject.SetActiveRecursively(true);
            }
            else
            {
                gameObject.SetActiveRecursively(false);
            }
        }
    }
   

    void OnEnable()
    {
        UpdateUI("DailyRed");
    }

    void OnDestroy()
    {
        EventManager.Instance.Unregister<string>(UpdateUI);
    }

    
}
