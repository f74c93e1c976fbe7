/*
 * Labels a ball entry "USING" in yellow while it is the current ball, otherwise with its ballLevel
 * text in white, both on enable and on every GameContext event.
 */
using UnityEngine;

public class BallSkillUsing : MonoBehaviour {
	
	public bool isBall;
	public bool isSkill;
	
	public string ballId;
	public string skillName;
	public string ballLevel;
	
	public UILabel uiLabel;

	void Awake()
	{
		EventManager.Instance.Register<GameContext>(UpdateUsing);
	}
	
	private void UpdateUsing(GameContext gameContext)
	{
		if(isBall && BallUtils.GetCurBallId().Equals(ballId))
		{
			uiLabel.text = "USING";
			uiLabel.color = Color.yellow;
		}
		else
		{
			uiLabel.text = ballLevel;
			uiLabel.color = Color.white;
		}
	}
	
	private void OnDestroy()
	{
		EventManager.Instance.Unregister<GameContext>(UpdateUsing);
	}
	
	private void OnEnable()
	{
		if(isBall && BallUtils.GetCurBallId().Equals(ballId))
		{
			uiLabel.text = "USING";
			uiLabel.color = Color.yellow;
		}
		else
		{
			uiLabel.text = ballLevel;
			uiLabel.color = Color.white;
		}
		
		// A skill entry switches itself off on enable unless its skill is the current one.
		if(isSkill && !SkillUtils.GetCurSkillName().Equals(skillName))
		{
			gameObject.SetActiveRecursively(false);
		}
	}
}
