/*
 * Hides this object on enable when it belongs to the ball or skill currently in use.
 */
using UnityEngine;

public class BallSkillUse : MonoBehaviour
{
	public bool isBall;
	public bool isSkill;
	public string ballId;
	public string skillName;
	
	void OnEnable()
	{
		if(isBall && BallUtils.GetCurBallId().Equals(ballId))
		{
			gameObject.SetActiveRecursively(false);
		}
		if(isSkill && SkillUtils.GetCurSkillName().Equals(skillName))
		{
			gameObject.SetActiveRecursively(false);
		}
	}
}
