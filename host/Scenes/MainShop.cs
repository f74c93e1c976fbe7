// The shop's gem packs and the menu's offer badge, beside the offer list, popup and reward panel that MainScene builds.
using UnityEngine;
using static Kit;

static class MainShop
{
	public static void Build(MainUIManager ui)
	{
		GemPacks(Go("shop_gems", ui.panelShop));
		GameObject offer = ui.TopBar.transform.Find("main_page_special").gameObject;
		TweenStretchRelative t = offer.AddComponent<TweenStretchRelative>();
		t.stretch = offer.AddComponent<UIStretch>();
		t.enabled = false;
		offer.AddComponent<SpecialRed>().lbTime = Lb("main_page_special_time", offer);
	}
}
