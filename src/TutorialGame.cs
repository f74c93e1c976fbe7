using UnityEngine;
using jalriNor.Unity;

/// <summary>
/// In-level tutorial overlay: the finger that shows how to aim (tutorial step 4, and as a hint when
/// the player waits) and the skill hint, which pauses the game until the skill button is tapped.
/// </summary>
public class TutorialGame : SingletonScript<TutorialGame>
{
	public GameObject goFinger;
	public GameObject goSkill;

	public override void Awake()
	{
		base.Awake();
		Close();
	}

	public void ShowTutorialFinger()
	{
		Show(goFinger);
	}

	public void ShowFingerArrow()
	{
		Show(goFinger);
	}

	public void ShowTutorialSkill()
	{
		Time.timeScale = 0;
		Show(goSkill);
	}

	private void Show(GameObject go)
	{
		gameObject.active = true;
		goFinger.SetActiveRecursively(go == goFinger);
		goSkill.SetActiveRecursively(go == goSkill);
	}

	/// <summary>
	/// The player takes aim: at step 4 the in-level part is done and the menu goes on at step 10.
	/// </summary>
	public void CloseFinger()
	{
		if (GameContext.Instance.tutorialstep == 4)
		{
			GameContext.Instance.tutorialstep = 10;
		}
		Close();
	}

	/// <summary>
	/// True while a tutorial overlay is up (the step-4 finger or the skill hint), not the idle aiming hint.
	/// </summary>
	public bool IsShowing()
	{
		return gameObject.active && (goSkill.active || GameContext.Instance.tutorialstep == 4);
	}

	public void Close()
	{
		gameObject.SetActiveRecursively(false);
	}
}
