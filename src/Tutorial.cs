using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity;

/// <summary>
/// Menu tutorial overlay: a finger on the first challenge (step 2) or on the play button (step 3),
/// then the free ball panel "tutorial_panel" (step 11). While it shows, Back is ignored.
/// </summary>
public class Tutorial : SingletonScript<Tutorial>
{
	public GameObject goStep2;
	public GameObject goStep3;
	public GameObject goBall;

	public override void Awake()
	{
		base.Awake();
		EventManager.Instance.Register<ProduceInfo>(OnProduce);
		Close();
	}

	void OnDestroy()
	{
		EventManager.Instance.Unregister<ProduceInfo>(OnProduce);
	}

	public void ShowTutorialBtn(int step)
	{
		Show(step == 2 ? goStep2 : goStep3);
	}

	public void ShowTutorialBall()
	{
		Show(goBall);
	}

	private void Show(GameObject go)
	{
		gameObject.active = true;
		goStep2.SetActiveRecursively(go == goStep2);
		goStep3.SetActiveRecursively(go == goStep3);
		goBall.SetActiveRecursively(go == goBall);
	}

	/// <summary>
	/// The free build started from the panel moves step 11 to 12; finishing it at once ends the
	/// tutorial as a build completing in time does (ProduceManager).
	/// </summary>
	private void OnProduce(ProduceInfo info)
	{
		if (!goBall.active)
			return;
		if (info.count > 0 && GameContext.Instance.tutorialstep == 11)
		{
			GameContext.Instance.tutorialstep = 12;
		}
		else if (info.count == 0 && GameContext.Instance.tutorialstep == 12)
		{
			GameContext.Instance.tutorialstep = 13;
			DataMamager.Instance.StartSpecial("new_bee");
			Close();
		}
	}

	public void Close()
	{
		gameObject.SetActiveRecursively(false);
	}
}
