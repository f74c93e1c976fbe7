/*
 * Loads game configuration and player progress from the Arkanoid.db SQLite database through an ORM
 * model, and offers lookups and saves for them. Init must run first, because model is only
 * assigned there. Init creates the model and caches buildings and balls in lists, each indexed by
 * id through a hashtable. It caches challenges in a dictionary and records the lowest and highest
 * building skill_point. The ...ByID lookups read these caches, while most other getters query the
 * database again on every call and scan its rows in order.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.Datas.Sqlites.Orm;
public class ModelTest
{
    /// <summary>
    /// Model subclass bound to Arkanoid.db; every instance shares the one generator held in the
    /// outer class's static sGenerator.
    /// </summary>
    public class Model : SqliteOrmModel
    {
        protected override string GetDbName()
        {
            return "Arkanoid.db";
        }

        protected override Generator NewGenerator()
        {
            // Creates the generator on the first call; later calls, from any Model instance, reuse
            // it.
            if (sGenerator == null)
            {
                sGenerator = new ArkanoidGenerator();
            }
            return sGenerator;
        }
    }

	public ModelTest ()
	{
		
	}

    private static Generator sGenerator;
    private System.Collections.Hashtable buildingInfoTable;
    private Hashtable ballInfoTable;
    public List<Building> buildingInfos;
    public List<BallInfo> ballInfos;
    public Dictionary<string, ChallengeInfo> ChallengeMapInfo;
    public Model model;
    private int minSkillPoint;
    private int maxSkillPoint;

    public int MinSkillPoint
    {
        get
        {
            return minSkillPoint;
        }
    }

    public int MaxSkillPoint
    {
        get
        {
            return maxSkillPoint;
        }
    }

    void Start()
    {
       
    }

    public void Init()
    {
        buildingInfoTable = new Hashtable();
        ballInfoTable = new Hashtable();
        model = new Model();

        buildingInfos = model.SelectAll<Building>();
        for (int i = 0; i < buildingInfos.Count; i++)
        {
            // Hashtable.Add throws on a repeated key, so building ids must be unique; the stored
            // value is the list index, e.g. the third row maps to 2.
            buildingInfoTable.Add(buildingInfos[i].id, i);
        }

        ballInfos = model.SelectAll<BallInfo>();
        for (int i = 0; i < ballInfos.Count; i++)
        {
            ballInfoTable.Add(ballInfos[i].id, i);
        }

        ChallengeMapInfo = new Dictionary<string, ChallengeInfo>();
        List<ChallengeInfo> ChallengeInfos = model.SelectAll<ChallengeInfo>();
        for (int i = 0; i < ChallengeInfos.Count; i++)
        {
            // Dictionary.Add also throws on a duplicate challenge id.
            ChallengeMapInfo.Add(ChallengeInfos[i].id, ChallengeInfos[i]);
        }

        // Seeds min and max from the first row, so Init needs at least one Building row or
        // indexing [0] throws; rows with skill_point 5, 2, 9 give min 2 and max 9.
        minSkillPoint = buildingInfos[0].skill_point;
        maxSkillPoint = buildingInfos[0].skill_point;
        for (int i = 1; i < buildingInfos.Count; i++)
        {
            if (minSkillPoint > buildingInfos[i].skill_point)
            {
                minSkillPoint = buildingInfos[i].skill_point;
            }
            if (maxSkillPoint < buildingInfos[i].skill_point)
            {
                maxSkillPoint = buildingInfos[i].skill_point;
            }
        }
    }

    /// <summary>
    /// Returns the cached row found through the index map, or null for a null or unknown id; it
    /// reads the list loaded by Init, whereas GetBuilding queries the database.
    /// </summary>
    public Building GetBuildingInfoByID(string id)
    {
        if (id == null)
        {
            return null;
        }
        if (!buildingInfoTable.ContainsKey(id))
        {
            return null;
        }
        return buildingInfos[(int)buildingInfoTable[id]];
    }

    /// <summary>
    /// Scans the cached list by intID; the first match wins, and null means no match.
    /// </summary>
    public Building GetBuildingInfoByIntID(int id)
    {
        for (int i = 0; i < buildingInfos.Count; i++)
        {
            if (buildingInfos[i].intID == id)
            {
                return buildingInfos[i];
            }
        }
        return null;
    }

    public BallInfo GetBallInfoByID(string id)
    {
        if (id == null)
        {
            return null;
        }
        if (!ballInfoTable.ContainsKey(id))
        {
            return null;
        }
        return ballInfos[(int)ballInfoTable[id]];
    }

    public ChallengeInfo GetChallengeMapInfoByID(string id)
    {
        if (id == null)
        {
            return null;
        }
        if (!ChallengeMapInfo.ContainsKey(id))
        {
            return null;
        }
        return ChallengeMapInfo[id];
    }

    public List<LocalMap> GetLocalMaps()
    {
        return model.SelectAll<LocalMap>();
    }

    /// <summary>
    /// Persists through InsertOrUpdate, so the same call both adds a new map and overwrites a
    /// stored one.
    /// </summary>
    public void SaveLocalMap(LocalMap localMap)
    {
        model.InsertOrUpdate(localMap);
    }

    public void DeleteLocalMap(LocalMap localMap)
    {
        model.Delete(localMap);
    }

    public List<ScanMap> GetScanMaps()
    {
        return model.SelectAll<ScanMap>();
    }

    public void SaveScanMap(ScanMap scanMap)
    {
        model.InsertOrUpdate(scanMap);
    }

    /// <summary>
    /// Matches on content only, so a map stored under another id with the same content counts as
    /// existing; every scan map is reread on each call.
    /// </summary>
    public bool IsMapExist(ScanMap scanMap)
    {
        List<ScanMap> infos = GetScanMaps();
        for (int i = 0; i < infos.Count; i++)
        {
            if (scanMap.content.Equals(infos[i].content))
            {
                return true;
            }
        }
        return false;
    }

    public void DeleteScanMap(ScanMap scanMap)
    {
        model.Delete(scanMap);
    }

    public List<ChallengeInfo> GetChallengeMaps()
    {
        return model.SelectAll<ChallengeInfo>();
    }

    /// <summary>
    /// Finds the challenge whose id_order is one higher, e.g. 4 gives the row with id_order 5;
    /// returns null after the last level or at a gap in the ordering.
    /// </summary>
    public ChallengeInfo GetNextLevel(ChallengeInfo curLevel)
    {
        int id = curLevel.id_order;
        List<ChallengeInfo> infos = GetChallengeMaps();
        for (int i = 0; i < infos.Count; i++)
        {
            if (infos[i].id_order == id + 1)
            {
                return infos[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Three stars per challenge, e.g. 10 challenges give 30.
    /// </summary>
    public int GetMaxStarNum()
    {
        return GetChallengeMaps().Count * 3;
    }

    /// <summary>
    /// Counts each set star flag across all challenges, so the result ranges from 0 to
    /// GetMaxStarNum().
    /// </summary>
    public int GetCurStarNum()
    {
        List<ChallengeInfo> infos = GetChallengeMaps();
        int starNum = 0;
        for (int i = 0; i < infos.Count; i++)
        {
            if (infos[i].star1_get)
            {
                starNum += 1;
            }
            if (infos[i].star2_get)
            {
                starNum += 1;
            }
            if (infos[i].star3_get)
            {
                starNum += 1;
            }
        }
        return starNum;
    }

    /// <summary>
    /// Returns the first reward row, in SelectAll order, whose star_count exceeds curRewardNum;
    /// with rows 10, 20, 30 and curRewardNum 10 it returns the 20 row, and null once every
    /// threshold is passed.
    /// </summary>
    public StarReward GetStarReward(int curRewardNum)
    {
        List<StarReward> infos = model.SelectAll<StarReward>();
        for (int i = 0; i < infos.Count; i++)
        {
            if (infos[i].star_count > curRewardNum)
            {
                return infos[i];
            }
        }
        return null;
    }

    public Golds GetGemItem(string stringID)
    {
        List<Golds> infos = model.SelectAll<Golds>();
        for (int i = 0; i < infos.Count; i++)
        {
            if (infos[i].id.Equals(stringID))
            {
                return infos[i];
            }
        }
        return null;
    }

    public List<LtoInfo> GetSpecialItems()
    {
        return model.SelectAll<LtoInfo>();
    }

    public LtoInfo GetSpecialItem(string key)
    {
        List<LtoInfo> infos = model.SelectAll<LtoInfo>();
        for (int i = 0; i < infos.Count; i++)
        {
            if (infos[i].key.Equals(key))
            {
                return infos[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Matches on the name column, not an id.
    /// </summary>
    public DailyRewardInfo GetDailyInfo(string stringID)
    {
        List<DailyRewardInfo> infos = model.SelectAll<DailyRewardInfo>();
        for (int i = 0; i < infos.Count; i++)
        {
            if (infos[i].name.Equals(stringID))
            {
                return infos[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Resets claimed on every daily row, saving each row on its own.
    /// </summary>
    public void ClearDailyBonus()
    {
        List<DailyRewardInfo> infos = model.SelectAll<DailyRewardInfo>();
        for (int i = 0; i < infos.Count; i++)
        {
            infos[i].claimed = false;
            model.InsertOrUpdate(infos[i]);
        }
    }

    /// <summary>
    /// True only when no row is unclaimed, which includes an empty table.
    /// </summary>
    public bool ClaimedAllDaily()
    {
        List<DailyRewardInfo> infos = model.SelectAll<DailyRewardInfo>();
        for (int i = 0; i < infos.Count; i++)
        {
            if (!infos[i].claimed)
            {
                return false;
            }
        }
        return true;
    }

    public void UpdateDaily(DailyRewardInfo dailyRewardInfo)
    {
        model.InsertOrUpdate(dailyRewardInfo);
    }

	/// <summary>
	/// Unlike GetBallInfoByID, this queries the database rather than the cache filled by Init.
	/// </summary>
	public BallInfo GetBallInfo(string id){
		List<BallInfo> infos = model.SelectAll<BallInfo>();
		for(int i = 0 ; i< infos.Count;i++){
			if(infos[i].id.Equals(id)){
				return infos[i];
			}
		} 
		return null;
	}

	/// <summary>
	/// Marks and saves every row with this id; nothing is written when no row matches.
	/// </summary>
	public void UnlockBall(string id){
		List<BallInfo> infos = model.SelectAll<BallInfo>();
		for(int i = 0 ; i< infos.Count;i++){
			if(infos[i].id.Equals(id)){
				infos[i].unlock = true;
				model.InsertOrUpdate(infos[i]);
			}
		} 
	}

	public ProduceInfo GetProducrInfo(string id){
		List<ProduceInfo> infos = model.SelectAll<ProduceInfo>();
		for(int i = 0 ; i< infos.Count;i++){
			if(infos[i].id.Equals(id)){
				return infos[i];
			}
		} 
		return null;
	}

	/// <summary>
	/// Matches on the ID property rather than id.
	/// </summary>
	public ItemInfo GetItemInfo(string id){
		List<ItemInfo> infos = model.SelectAll<ItemInfo>();
		for(int i = 0 ; i< infos.Count;i++){
			if(infos[i].ID.Equals(id)){
				return infos[i];
			}
		} 
		return null;
	}

	public Building GetBuilding(string id){
		List<Building> infos = model.SelectAll<Building>();
		for(int i = 0 ; i< infos.Count;i++){
			if(infos[i].id.Equals(id)){
				return infos[i];
			}
		} 
		return null;
	}

	/// <summary>
	/// Looks up by the id column, so skillName must hold the skill's id.
	/// </summary>
	public Skill GetSkill(string skillName){
		List<Skill> infos = model.SelectAll<Skill>();
		for(int i = 0 ; i< infos.Count;i++){
			if(infos[i].id.Equals(skillName)){
				return infos[i];
			}
		} 
		return null;
	}
}
