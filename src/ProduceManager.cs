/*
 * Every second, works out for each production slot how many balls have finished since its start
 * time, completes them through the matching BallProduce and updates its countdown. ProduceInfos
 * and ballProduces are parallel by index.
 */
using UnityEngine;
using System.Collections;
using jalriNor.Excel;
using jalriNor.Cs;
using jalriNor.Unity;

public class ProduceManager : MonoBehaviour {
	
	public BallProduce[] ballProduces;
	
	private ProduceInfo[] _produceInfos;

    public BallProduce tutorialProduce;

	public ProduceInfo[] ProduceInfos
	{
		get
		{
			// Built once on first use, so slots added to ballProduces afterwards are not picked
			// up.
			if(_produceInfos == null)
			{
				_produceInfos = new ProduceInfo[ballProduces.Length]; 
				for(int i = 0; i < ballProduces.Length; i++)
				{
					_produceInfos[i] = GameController.GetInstance().GlobalModel.GetProducrInfo(ballProduces[i].ballId); 
				}
			}
			return _produceInfos;
		}
	}
	
	void Start()
	{
		StartCoroutine(CountDown());
	}
	
	private void UpdatePerSecond()
	{
		for(int i = 0; i < ProduceInfos.Length; i++)
		{
			UpdateProduceInfo(i);
		}
	}
	
	private void UpdateProduceInfo(int index)
	{
		ProduceInfo produceInfo = ProduceInfos[index];
        BallProduce ballProduce = ballProduces[index];

		long lastTicks = WSTimer.GetTimeFromStr(produceInfo.startTime);
		long ticks = WSTimer.CurrentTimeTicks();
		
		// Divides by 10,000,000, treating ticks as 100-nanosecond units; count is then capped at
		// the queue length, so it fits the int passed to FinishBall.
		long seconds = (ticks - lastTicks) / 10000000L;
		long count = seconds / produceInfo.time;
		
		if(count > produceInfo.count)
		{
			count = produceInfo.count;
		}
		
		if(produceInfo.count > 0)
		{
			if(count > 0)
			{
                if (index == 0 && produceInfo.count == 1 && Tutorial.Instance.gameObject.active)
                {
                    GameContext.Instance.tutorialstep = 13;
                    DataMamager.Instance.StartSpecial("new_bee");
                    Tutorial.Instance.Close();
                }

				ballProduce.FinishBall(int.Parse(count.ToString()), produceInfo.count);
			}
		}
		
		if(produceInfo.count > 0)
		{
			// Time until the queue is empty: with time 60, 30 seconds elapsed and 3 queued, 60 -
			// 30 + 2 × 60 = 150 seconds.
			long countDown = produceInfo.time - seconds % produceInfo.time;
			countDown += (produceInfo.count - 1) * produceInfo.time;
			ballProduce.SetTimeLeft(countDown);

            if (index == 0 && tutorialProduce)
            {
                tutorialProduce.SetTimeLeft(countDown);
            }
		}
	}
	
	IEnumerator CountDown()
	{
		while (true)
		{
			// Waits before the first update, so countdowns first appear after one second.
			yield return new WaitForSeconds(1.0f);

            UpdatePerSecond();
        }
	}
}
