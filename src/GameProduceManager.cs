/*
 * Once a second, works out how many balls each of five production slots has finished since its
 * start time and reports them to DataMamager. Start loads the slot records for "ball_01" through
 * "ball_05" into an array indexed by level minus one. It then starts a coroutine that loops for
 * the component's lifetime.
 */
using UnityEngine;
using System.Collections;
using jalriNor.Excel;
using MyDebuger;
using jalriNor.Unity;


public class GameProduceManager : MonoBehaviour
{
    ProduceInfo[] produceInfos = new ProduceInfo[5];

    void Start()
    {
		for (var i = 0; i < produceInfos.Length; i++)
        {
            
            produceInfos[i] = GameController.GetInstance().GlobalModel.GetProducrInfo("ball_0" + (i + 1));
        }

		StartCoroutine (CountDown());
    }

    void UpdatePerSecond()
    {
        for (var i = 0; i < produceInfos.Length; i++)
        {
            UpdateProduceInfo(i);
        }
    }

    void UpdateProduceInfo(int index)
    {
        ProduceInfo produceInfo = produceInfos[index];
		long startTime = WSTimer.GetTimeFromStr (produceInfo.startTime);
		long now = WSTimer.CurrentTimeTicks ();
		long timeTicks = (now - startTime) / 10000000L; // seconds
        // E.g. 125 elapsed seconds with a time of 30 gives 4 finished. This value is then capped
        // at the slot's count.
        long counter = timeTicks / produceInfo.time;

        if (counter > produceInfo.count)
        {
            counter = produceInfo.count;
        }
		// Nothing is reported while no ball is finished yet or the slot has nothing queued.
		if ((produceInfo.count > 0) && (counter > 0))
        {
            int finalCount = (int)counter;

			if(finalCount >= produceInfo.count)
			{               
				DataMamager.Instance.CompleteBall("ball_0" + (index + 1), produceInfo.count);
			}
			else
			{
				DataMamager.Instance.CompleteBall("ball_0" + (index + 1), finalCount);                
			}

            Debuger.Log("ball_0" + (index + 1) + " : produce" );
        }
            
    }

	IEnumerator CountDown()
	{
		while (true) {
			yield return new WaitForSeconds(1);
			UpdatePerSecond();
		}
	}

}
