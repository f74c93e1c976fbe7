// The flavour's main scene, MainTorteNia: the challenge list alone, whose buttons play a level straight away.
using UnityEngine;
using static Kit;

static class MainTorteNiaScene
{
	public static void Register()
	{
		Application.RegisterScene("MainTorteNia", Build);
	}

	// No menu: nothing would answer the list's back button, so it is off.
	static void Build()
	{
		Go("MainCamera", null, typeof(Camera)).tag = "MainCamera";
		GameObject root = Go("UIRoot", null), panel = Panel("challenge_panel", root);
		MainScene.Challenges(panel, UICam(root), null);
		panel.transform.Find("level_backbutton").gameObject.SetActive(false);
	}
}
