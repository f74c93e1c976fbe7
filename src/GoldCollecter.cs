/*
 * A brick that reports each hit to GameManager and hides gem children in proportion to damage.
 * Init reads scene totals, collects the gems under GemsObjs sorted by name and combines them for
 * static batching; OnHit hides gems before the base class applies damage, so the maximum used is
 * unchanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using jalriNor.Unity;

public class GoldCollecter : Brick
{
	public GameObject GemsObjs;
	
	//用于批处理显示宝石，
	private List<GameObject> GemObjList = new List<GameObject>();
	private int currentGemIndex;
	private float allGems; //整个场景宝石的个数
	private int allCollectorNum; //整个组合体中，collector的个数
	private float gemsPerCollector; //每个collector对应的石头个数
	private GameObjectRecycle.GoRecycleItem goRecycleItem = null;
	public override void Init()
	{
		currentGemIndex = 0;
		allGems = GameManager.GetInstance().allGems;
		allCollectorNum = GameManager.GetInstance().allCollectorNum;
		// Float division, so zero collectors gives infinity or NaN, not an exception.
		gemsPerCollector = 1f * allGems/allCollectorNum;
		
		brickType = BrickType.GoldCollecter;
		if (GemsObjs != null)
		{
			//将GemObj中的gem对象分别放入到GemObjList中
			GemObjList = new List<GameObject>();
			foreach (Transform child in GemsObjs.transform)
			{
				GemObjList.Add(child.gameObject);
			}
			//按名字排序
			GemObjList.Sort(delegate(GameObject a, GameObject b)
			{
				return a.name.CompareTo(b.name);
			});
		}
		//开始批处理, 使用 StaticBatchingUtility.Combine 的方式实现批处理, 但是注意只能combine Gem对象的兄弟对象，不能是Gem本身。
		StaticBatchingUtility.Combine(GemsObjs);
	}

	public override void Update()
	{
		base.Update();
	}

	void OnDestroy() {
	}

	public override void OnHit(UnityEngine.Vector3 hitPos, float damage, bool showEffect = true)
	{
		decreaseGems(damage);		
		EffectManager.Instance.Play("pengzhuang-jikuang", transform.position + new Vector3(0,1.2f, 0), new Vector3(-90.0f, 90.0f, 0), null, 1.5f);
		base.OnHit (hitPos, damage, showEffect);
	}

	private void decreaseGems(float damage)
	{
		GameManager.GetInstance().HitCollector(damage);
		// Lerp clamps the fraction to 0..1 and the cast truncates: 11 gems, max 100 and 25 damage
		// give 2.5, so two more gems go.
		int targetGemIndex = currentGemIndex + (int)Mathf.Lerp(0 ,GemObjList.Count - 1, 1f*damage/_maxDurability);
		if (targetGemIndex > GemObjList.Count - 1) targetGemIndex = GemObjList.Count - 1;
		
		// Hides indices from currentGemIndex up to but not including targetGemIndex, counted from
		// the back of the list.
		for (int i=currentGemIndex; i<targetGemIndex; i++)
		{
			// Since the target is capped at Count - 1, list entry 0, first by name, is never
			// hidden; an empty list hides nothing.
			GemObjList[GemObjList.Count-1 -i].SetActiveRecursively(false);				
		}
		currentGemIndex = targetGemIndex;		
	}
}
