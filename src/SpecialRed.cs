/*
 * A badge that counts down to the soonest-ending offer. On enable, and whenever the string
 * "SpecialRed" is posted, it scans triggered, unbought offers that are still in their window. It
 * shows itself only if such an offer exists and counts down from the smallest remaining seconds.
 * When the countdown ends it rescans and hides itself if no offer is left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jalriNor.Excel;
using yX.Cs;
public class SpecialRed : MonoBehaviour
{
    public UILabel lbTime;
    TweenStretchRelative tweenStretch;
    long time;
    // Use this for initialization
    void Awake()
    {
        tweenStretch = GetComponent<TweenStretchRelative>();
        EventManager.Instance.Register<string>(UpdateUI);
    }

    void UpdateUI(string str)
    {
        if (str.Equals("SpecialRed"))
        {
            tweenStretch.enabled = Singleton<GameContext>.Instance.showspecialbox;

            long curTime = WSTimer.CurrentTimeTicks();
            List<LtoInfo> items = GameController.GetInstance().GlobalModel.GetSpecialItems();

            bool existItem = false;
            // Starting at ten days lets any offer with less time left replace this value.
            long shortestTime = 10 * 24 * 60 * 60L;//save 10 days
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].triggered && !items[i].is_bought)
                {
                    long startTime = WSTimer.GetTimeFromStr(items[i].start_time);
                    long time = (curTime - startTime) / 10000000L;
                    if (time < items[i].time * 60 * 60)//hours
                    {
                        existItem = true;
                        if ((items[i].time * 60 * 60 - time) < shortestTime)
                        {
                            shortestTime = items[i].time * 60 * 60 - time;
                        }
                    }
                }
            }
            // Deactivating the object stops its coroutines, so a hidden badge stops counting down.
            gameObject.SetActiveRecursively(existItem);
            if (existItem)
            {
                time = shortestTime;
                StopCoroutine("CountDown");
                StartCoroutine("CountDown");
            }
        }
    }
    void OnEnable()
    {
        UpdateUI("SpecialRed");
    }

    void OnDestroy()
    {
        EventManager.Instance.Unregister<string>(UpdateUI);
    }

    IEnumerator CountDown()
    {
        while (time >= 0)
        {
            yield return new WaitForSeconds(1f);
            lbTime.text = WSTimer.TickFormat(time, 3);
            time--;
        }
        UpdateUI("SpecialRed");
    }
}
