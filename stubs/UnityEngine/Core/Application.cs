// Stand-in for Unity's Application, Screen and RuntimePlatform: scenes come from builders the host registers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Screen
	{
		/// <summary>
		/// Screen size is fixed at 480 by 800 here, while Unity reports the real window or device
		/// size.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public static class Application
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneNames = new List<string>();
		static string dataDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-persistent")).FullName;

		/// <summary>
		/// Here the platform is always Android on any machine, while Unity reports the platform
		/// that is running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string persistentDataPath { get { return dataDir; } }
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel { get { return EngineLoop.pendingLoad != null; } }

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}
		public static void SetPersistentDataPath(string path) { dataDir = path; Directory.CreateDirectory(path); }

		public static void LoadLevel(string name) { Load(name, Time.frameCount - 1); }
		public static AsyncOperation LoadLevelAsync(string name) { return Load(name, Time.frameCount); }
		static AsyncOperation Load(string name, int frame)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return new AsyncOperation { isDone = true, progress = 1f }; }
			var op = new AsyncOperation { scene = name, frame = frame };
			EngineLoop.pendingLoad = op;
			if (!EngineLoop.inFrame && frame < Time.frameCount) EngineLoop.LoadNow();
			return op;
		}
		public static void Quit() { EngineLoop.QuitRequested = true; }
	}
}
