// The shop's gem packs and the menu's offer badge, beside the offer list, popup and reward panel that MainScene builds.
using UnityEngine;
using static Kit;

static class MainShop
{
	public static void Build(MainUIManager ui)
	{
		GameObject packs = Go("shop_gems", ui.panelShop);
		for (int i = 1; i <= 6; i++)
		{
			GemButton g = C<GemButton>("shop_gem_0" + i, packs, typeof(NGUIClick));
			g.stringID = "Golds_0" + i;
			g.lbGemNum = Lb("shop_gem_count", g.gameObject);
			g.lbDollar = Lb("shop_gem_price", g.gameObject);
		}
		GameObject offer = ui.TopBar.transform.Find("main_page_special").gameObject;
		TweenStretchRelative t = offer.AddComponent<TweenStretchRelative>();
		t.stretch = offer.AddComponent<UIStretch>();
		t.enabled = false;
		offer.AddComponent<SpecialRed>().lbTime = Lb("main_page_special_time", offer);
	}
}
