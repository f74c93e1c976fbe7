/*
 * Static helpers that map a ball level from 1 to 5 to its icon name, its id string and its stock
 * count, reading the current level and the per-level counts from the GameContext singleton.
 * GetBallIdByLevel builds the id "ball_0" plus the level, and GetBallLevelById parses it back. The
 * three inventory checks walk levels 1 to 5 in order and look up each id in GameController's
 * global model to test whether it is unlocked. SetBestBall applies its choice through DataMamager.
 */
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using System;

public class BallUtils : System.Object
{

	public BallUtils()
	{
	}


    //获取当前球是什么等级
    public static int GetCurBallLevel()
    {
        return Singleton<GameContext>.Instance.ball_level;
    }

    //获取当前球的头像文件名
    public static string GetCurBallIcon()
    {
        return GetBallIconByLevel(GetCurBallLevel());
    }

    //根据球的等级获取文件名
    public static string GetBallIconByLevel(int level)
    {
        switch (level)
        {
            case 1:
                return "ball_icon1";
            case 2:
                return "ball_icon2";
            case 3:
                return "ball_icon3";
            case 4:
                return "ball_icon4";
            case 5:
                return "ball_icon5";
            default:
                // Any level outside 1 to 5, including 0, falls back to the level-1 icon.
                return "ball_icon1";
        }
    }

    //获取当前球的数量
    public static int GetCurBallCount()
    {
        return GetBallCountByLevel(Singleton<GameContext>.Instance.ball_level);
    }

    //根据球的等级获取数量
    public static int GetBallCountByLevel(int level)
    {
        switch (level)
        {
            case 1:
                return Singleton<GameContext>.Instance.ball_01_count;
            case 2:
                return Singleton<GameContext>.Instance.ball_02_count;
            case 3:
                return Singleton<GameContext>.Instance.ball_03_count;
            case 4:
                return Singleton<GameContext>.Instance.ball_04_count;
            case 5:
                return Singleton<GameContext>.Instance.ball_05_count;
            default:
                // Unlike the icon lookup, an unknown level falls back to the level-5 count.
                return Singleton<GameContext>.Instance.ball_05_count;
        }
    }
    /// <summary>
    /// 根据球ID获取球类型
    /// </summary>
    /// <returns>The ball level using identifier.</returns>
    /// <param name="ballId">Ball identifier.</param>
    public static int GetBallLevelById (string ballId)
    {
		// Skips the six-character prefix "ball_0", so "ball_03" yields 3. An id of six or fewer
		// characters, or a non-numeric remainder, throws.
		return int.Parse (ballId.Substring (6));
    }

    public static string GetBallIdByLevel(int level)
    {
		// Levels above 9 give "ball_012" and the like, which GetBallLevelById still parses back to
		// 12.
		return "ball_0" + level;
    }

    // 返回当前战斗球的ID
    public static string GetCurBallId()
    {
        return GetBallIdByLevel(GetCurBallLevel());
    }

    /// <summary>
    /// 玩家是否弹尽粮绝？
    /// </summary>
    /// <returns></returns>
    public static bool OutOfBall()
    {
		for (var i = 1; i <= 5; i++)
        {			
            BallInfo ballInfo = GameController.GetInstance().GlobalModel.GetBallInfo(GetBallIdByLevel(i));
            // Returns false at the first unlocked level with stock. Locked levels are ignored even
            // when they hold balls.
            if (ballInfo.unlock && (GetBallCountByLevel(i) > 0))
            {
                return false;                
            }
        }
        return true;
    }

    /// <summary>
    /// 玩家选择当前弹药库里最多的弹药
    /// </summary>
    public static void SetBestBall()
    {
        int bestCount = 0;
        int bestLevel = 0;

        for (var i = 1; i <= 5; i++)
        {
            BallInfo ballInfo = GameController.GetInstance().GlobalModel.GetBallInfo(GetBallIdByLevel(i));
            if (ballInfo.unlock)
            {
                // The strict comparison keeps the lowest level on ties, e.g. 4 balls at level 2
                // and 4 at level 3 selects level 2.
                if (GetBallCountByLevel(i) > bestCount)
                {
                    bestCount = GetBallCountByLevel(i);
                    bestLevel = i;
                }                
            }
        }

        // When no unlocked level has a positive count, bestLevel stays 0 and 0 is passed on.
        DataMamager.Instance.SetBallLevel(bestLevel);
    }

    /// <summary>
    /// 获取可以解锁的球的类型
    /// </summary>
    /// <returns>要解锁的球类型</returns>
    public static int GetSpecialBallLevel()
    {
        int count = 0;
        int maxLevel = 0;
		for (var i = 1; i <= 5; i++)
        {
            BallInfo ballInfo = GameController.GetInstance().GlobalModel.GetBallInfo(GetBallIdByLevel(i));
            if (ballInfo.unlock)
            {
                // The ascending loop leaves maxLevel at the highest unlocked level, even if a
                // lower level is locked.
                maxLevel = i;
                count += GetBallCountByLevel(i);
            }
        }

        // E.g. unlocked levels 1 to 3 holding 1, 2 and 1 balls total 4 and return 3. A total of 5
        // or more, or a highest unlocked level below 3, returns 0.
        if ((count < 5) && (maxLevel >= 3))
        {
            return maxLevel;
        }

        return 0;
    }
}
