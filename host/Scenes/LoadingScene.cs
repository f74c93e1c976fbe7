// The first scene, Loading (the persistent loading screen and the platform's receiver), and the global prefabs.
using UnityEngine;
using jalriNor.Unity;
using jalriNor.UI;
using static Kit;

static class LoadingScene
{
	/// <summary>
	/// These names go through Prefabs.Effect in this order, so each name's position is its index in
	/// EffectManager.effects.
	/// </summary>
	static readonly string[] effects = { "jiesuan-xin", "jidi-bao", "pengzhuang-jikuang", "jianyidaoju", "pengzhuang", "zengyidaoju",
		"SkillPointItem", "jidi-texiao", "jineng-di-lan", "jineng-di-huang", "jineng-di-hong", "xuanguang-lan", "xuanguang-huang", "xuanguang-hong" };

	public static void Register()
	{
		Application.RegisterScene("Loading", Build);
		// Each global prefab is a builder whose object Keep marks to survive scene loads.
		Resources.Register("Global/_Handler", () => Keep(C<Handler>("_Handler", null)));
		Resources.Register("Global/_SoundManager", () => Keep(C<SoundManager>("_SoundManager", null)));
		Resources.Register("Global/_UIActionHandler", () => Keep(C<UIActionHandler>("_UIActionHandler", null)));
		// Both keys use the same Effects builder.
		Resources.Register("Global/_EffectManager", Effects);
		Resources.Register("ForTorteNia/_EffectManager", Effects);
	}

	static GameObject Effects()
	{
		EffectManager m = C<EffectManager>("_EffectManager", null);
		m.effects = System.Array.ConvertAll(effects, Prefabs.Effect);
		return Keep(m);
	}

	// Later loads pass through Loading to unload the previous scene: the persistent objects are up, and it is empty.
	static void Build()
	{
		if (LoadingPanel.Instance) return;
		LoadingPanel lp = C<LoadingPanel>("LoadingPanel", null);
		// Keep ticks dontDestroyOnLoad on the panel, so the UI camera and every child built below
		// survive later loads with it.
		GameObject root = Keep(lp);
		UICam(root);
		lp.panelLoading = Panel("loading_panel", root);
		// The bar starts 0.01 wide, which show prints as 0.01.
		lp.uiStretch = Bar("loading_bar", lp.panelLoading, 0.01f);
		lp.lbLoading = Lb("loading_dots", lp.panelLoading);
		lp.challengeInfo = Lb("loading_challenge", lp.panelLoading, "Challenge").gameObject;
		lp.loadLevel = Go("loading_level", lp.panelLoading);
		lp.loadScene = Go("loading_scene", lp.panelLoading);
		lp.hitPic = Sp("loading_hit", root, "hit", typeof(UIAnchor));
		lp.floatNotify = C<FloatNotify>("float_notify", root, typeof(UIAnchor));
		lp.floatNotify.lbContent = Lb("float_notify_label", lp.floatNotify.gameObject);
		// Kept like the loading panel; C returns a UnityHandler that GetComponent finds on the
		// object, and otherwise adds one.
		Keep(C<UnityHandler>("UnityHandler", null, typeof(ArkanoidUnityHandler)));
	}
}
