// Does Unity's part: registers the scenes and prefabs, loads the first scene and turns typed commands into input and frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public class GameHost
{
	public TextWriter Out = Console.Out;

	// A new process: a clean loop, the data folder, the registries, and the first scene.
	public void Start(string dataDir)
	{
		EngineLoop.Reset();
		NGUIClick.sLastTime = 0;
		NGUIClick.sIsEnable = true;
		WSTimer.loginPlatTime = 0;
		// The process-wide singletons start empty in a new process.
		foreach (Type t in new[] { typeof(jalriNor.Cs.Singleton<GameContext>), typeof(jalriNor.Cs.Singleton<jalriNor.Unity.Scenes.SceneManager>), typeof(GameController) })
			t.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Application.SetPersistentDataPath(Path.GetFullPath(dataDir));
		LoadingScene.Register();
		MainScene.Register();
		MapEditorScene.Register();
		BrickOutScene.Register();
		Prefabs.Register();
		Application.LoadLevel("Loading");
		EngineLoop.Frame();
	}

	// Runs one command line; false once the loop has ended (quit, or the game called Application.Quit).
	public bool Execute(string line)
	{
		string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return true;
		try { if (!Run(a, line.Trim())) return false; }
		catch (FormatException) { Out.WriteLine("error: bad arguments: " + line.Trim()); }
		catch (IndexOutOfRangeException) { Out.WriteLine("error: missing arguments: " + line.Trim()); }
		if (EngineLoop.QuitRequested) Out.WriteLine("the game quit");
		return !EngineLoop.QuitRequested;
	}

	bool Run(string[] a, string line)
	{
		GameObject go;
		switch (a[0])
		{
			case "wait": EngineLoop.Run(F(a[1])); return true;
			case "show": Show(); return true;
			case "quit": return false;
			case "click":
				if ((go = Find(a[1])) == null) return true;
				UICamera.Notify(go, "OnPress", true);
				EngineLoop.Frame();
				UICamera.Notify(go, "OnPress", false);
				UICamera.Notify(go, "OnClick", null);
				break;
			case "drag":
				if ((go = Find(a[1])) == null) return true;
				Vector2 d = new Vector2(F(a[2]), F(a[3])) / 10f;
				UICamera.Notify(go, "OnPress", true);
				for (int i = 0; i < 10; i++) { EngineLoop.Frame(); UICamera.Notify(go, "OnDrag", d); }
				EngineLoop.Frame();
				UICamera.Notify(go, "OnPress", false);
				break;
			case "touch":
				Vector3 p = new Vector3(F(a[1]), F(a[2])), q = new Vector3(F(a[3]), F(a[4]));
				for (int i = 0; i <= 10; i++) { Input.SetMouse(Vector3.Lerp(p, q, i / 10f), true); EngineLoop.Frame(); }
				Input.SetMouse(q, false);
				break;
			case "key":
				if (!Enum.TryParse(a[1], true, out KeyCode k)) { Out.WriteLine("error: no key " + a[1]); return true; }
				Input.PressKey(k);
				break;
			case "type":
				if ((go = Find(a[1])) == null) return true;
				UIInput input = go.GetComponent<UIInput>();
				if (input == null) { Out.WriteLine("error: " + a[1] + " is no input"); return true; }
				input.value = line.Substring(line.IndexOf(a[1], 4) + a[1].Length).Trim();
				input.Submit();
				break;
			case "photo":
				if (!DoodlePlatform.AnswerPhoto(Path.GetFullPath(line.Substring(5).Trim()))) Out.WriteLine("error: no photo pick is waiting");
				break;
			default: Out.WriteLine("error: unknown command " + a[0]); return true;
		}
		EngineLoop.Run(0.5f);
		return true;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The active objects in hierarchy order, each with its path.
	static IEnumerable<(GameObject go, string path)> Active()
	{
		var stack = new Stack<(Transform, string)>();
		foreach (GameObject r in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.transform.parent == null).Reverse())
			stack.Push((r.transform, r.name));
		while (stack.Count > 0)
		{
			var (t, path) = stack.Pop();
			yield return (t.gameObject, path);
			for (int i = t.childCount - 1; i >= 0; i--)
				if (t.GetChild(i).gameObject.active) stack.Push((t.GetChild(i), path + "/" + t.GetChild(i).name));
		}
	}

	// NAME is the end of the object's path among the active objects; it must name one.
	public GameObject Find(string name)
	{
		var hits = Active().Where(h => h.path == name || h.path.EndsWith("/" + name)).ToList();
		if (hits.Count == 1) return hits[0].go;
		if (hits.Count == 0) Out.WriteLine("error: no active object " + name);
		else Out.WriteLine("error: " + name + " names several objects:" + string.Concat(hits.Select(h => "\n  " + h.path)));
		return null;
	}

	// The stand-in for the screen: the scene and its active root objects, active panels, bars ("bar" sprites stretched) and labels (colour tags drawn, not shown).
	public void Show()
	{
		Out.WriteLine("scene " + Application.loadedLevelName + ": " + string.Join(", ", Active().Where(h => h.go.transform.parent == null).Select(h => h.path)));
		foreach (var (go, path) in Active())
		{
			if (go.GetComponent<UIPanel>() != null) Out.WriteLine("panel " + path);
			UIStretch s = go.GetComponent<UIStretch>();
			if (s != null && go.GetComponent<UISprite>()?.spriteName == "bar") Out.WriteLine("bar   " + path + " " + s.relativeSize.x.ToString("0.00", CultureInfo.InvariantCulture));
			UILabel l = go.GetComponent<UILabel>();
			if (l != null) Out.WriteLine("label " + path + " \"" + Regex.Replace(l.text, @"\[([0-9A-Fa-f]{6}|-)\]", "").Replace("\n", "\\n").Replace("\r", "\\r") + "\"" + (l.bitmapFont ? " (" + l.bitmapFont.name + ")" : ""));
		}
	}
}
