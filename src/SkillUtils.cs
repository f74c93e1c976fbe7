/*
 * Static lookups for the four skills skill_01 to skill_04: sprite names for the normal, selected
 * and locked looks, the unlock flag stored in GameContext, and a color index. The Cur variants
 * apply the same lookups to the skill named in GameContext.skill_name.
 */
using UnityEngine;
using jalriNor.Cs;

public class SkillUtils : MonoBehaviour
{
	public static string GetCurSkillName()
	{
		return Singleton<GameContext>.Instance.skill_name;
	}

	public static string GetCurSkillIcon()
	{
		return GetSkillIcon(GetCurSkillName());
	}

	public static bool IsCurSkillUnlock()
	{
		return IsSkillUnlock(GetCurSkillName());
	}

	public static string GetSkillIcon(string skillName)
	{
		// Sprite numbers do not follow skill numbers; skill_03 maps to putong1, for example. Any
		// unknown name falls back to skill_01's sprite, and the three icon methods below use the
		// same pairing.
		switch (skillName)
		{
		case "skill_01":
			return "putong4";
		case "skill_02":
			return "putong3";
		case "skill_03":
			return "putong1";
		case "skill_04":
			return "putong2";
		default:
			return "putong4";
		}
	}

	public static string GetSkillIconSelect(string skillName)
	{
		switch (skillName)
		{
		case "skill_01":
			return "putongH4";
		case "skill_02":
			return "putongH3";
		case "skill_03":
			return "putongH1";
		case "skill_04":
			return "putongH2";
		default:
			return "putongH4";
		}
	}

	public static string GetSkillLockedIconSelect(string skillName)
	{
		switch (skillName)
		{
		case "skill_01":
			return "putongH4_2";
		case "skill_02":
			return "putongH3_2";
		case "skill_03":
			return "putongH1_2";
		case "skill_04":
			return "putongH2_2";
		default:
			return "putongH4_2";
		}
	}

	public static string GetSkillLockedIconUnselect(string skillName)
	{
		switch (skillName)
		{
		case "skill_01":
			return "putong4_2";
		case "skill_02":
			return "putong3_2";
		case "skill_03":
			return "putong1_2";
		case "skill_04":
			return "putong2_2";
		default:
			return "putong4_2";
		}
	}

	public static bool IsSkillUnlock(string skillName)
	{
		switch (skillName)
		{
		case "skill_01":
			return Singleton<GameContext>.Instance.skill_01_unlock;
		case "skill_02":
			return Singleton<GameContext>.Instance.skill_02_unlock;
		case "skill_03":
			return Singleton<GameContext>.Instance.skill_03_unlock;
		case "skill_04":
			return Singleton<GameContext>.Instance.skill_04_unlock;
		// Unknown names count as locked, unlike the icon and color lookups, which fall back to
		// skill_01.
		default:
			return false;
		}
	}

	public static int GetCurSkillColor()
	{
		return GetSkillColor(GetCurSkillName());
	}

	public static int GetSkillColor(string skillName)
	{
		// Unknown names get 0, the same index as skill_01.
		switch (skillName)
		{
		case "skill_01":
			return 0;
		case "skill_02":
			return 2;
		case "skill_03":
			return 1;
		case "skill_04":
			return 3;
		default:
			return 0;
		}
	}
}
