// Stands in for the editor: objects built in code with the components, names and field values the scripts bind.
using System;
using System.Linq;
using UnityEngine;
using jalriNor.Unity;

static class Kit
{
	public static GameObject Go(string name, GameObject parent, params Type[] comps)
	{
		var go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		foreach (Type t in comps) go.AddComponent(t);
		return go;
	}

	public static T C<T>(string name, GameObject parent, params Type[] more) where T : Component
	{
		GameObject go = Go(name, parent, more);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	// A button: NGUIClick (and whatever else), with a caption when text is given.
	public static GameObject Btn(string name, GameObject parent, string text = null, params Type[] more)
	{
		GameObject go = Go(name, parent, more.Prepend(typeof(NGUIClick)).ToArray());
		if (text != null) Lb(name + "_label", go, text);
		return go;
	}

	public static UILabel Lb(string name, GameObject parent, string text = "", params Type[] more)
	{
		UILabel l = C<UILabel>(name, parent, more);
		l.text = text;
		return l;
	}

	public static UISprite Sp(string name, GameObject parent, string sprite = null, params Type[] more)
	{
		UISprite s = C<UISprite>(name, parent, more);
		s.spriteName = sprite ?? name;
		return s;
	}

	public static GameObject Panel(string name, GameObject parent, params Type[] more)
	{
		return Go(name, parent, more.Prepend(typeof(UIPanel)).ToArray());
	}

	// A bar: a "bar" sprite stretched to a width that `show` prints.
	public static UIStretch Bar(string name, GameObject parent, float width)
	{
		UIStretch s = C<UIStretch>(name, parent);
		s.gameObject.AddComponent<UISprite>().spriteName = "bar";
		s.relativeSize.x = width;
		return s;
	}

	public static Camera UICam(GameObject parent)
	{
		Camera c = C<Camera>("Camera", parent, typeof(UICamera));
		c.orthographic = true;
		c.orthographicSize = 1;
		return c;
	}

	// A singleton that survives scene loads, as its dontDestroyOnLoad box is ticked.
	public static GameObject Keep<T>(SingletonScript<T> s) where T : MonoBehaviour
	{
		s.dontDestroyOnLoad = true;
		return s.gameObject;
	}

	// The shop's offer list: a clipped scroll view holding the table that SpecialItems fills with clones of the Main scene's offer row.
	public static SpecialItems ShopList(GameObject shopPanel, params Type[] scroll)
	{
		GameObject box = Panel("shop_scroll", shopPanel, scroll.Prepend(typeof(UIScrollView)).ToArray());
		SpecialItems si = shopPanel.GetComponent<UpdateSpecial>().specialItems = C<SpecialItems>("shop_list", box, typeof(UITable));
		si.uiTable = si.GetComponent<UITable>(); si.container = box.GetComponent<UIPanel>();
		si.specialTitle = Lb("shop_special_title", si.gameObject, "Special Sale").gameObject;
		si.specialLine = Sp("shop_special_line", si.gameObject).gameObject;
		si.specialGo = (GameObject)Resources.Load("host/shop_group_003");
		return si;
	}

	// The six gem packs of the shop.
	public static void GemPacks(GameObject parent)
	{
		for (int i = 1; i <= 6; i++)
		{
			GemButton g = C<GemButton>("shop_gem_0" + i, parent, typeof(NGUIClick));
			g.stringID = "Golds_0" + i;
			g.lbGemNum = Lb("shop_gem_count", g.gameObject);
			g.lbDollar = Lb("shop_gem_price", g.gameObject);
		}
	}

	// A prefab reference held by a scene object: an asset, never awake itself, cloned by the scripts.
	public static GameObject Asset(string key, Func<GameObject> build)
	{
		Resources.Register("host/" + key, build);
		return (GameObject)Resources.Load("host/" + key);
	}
}
