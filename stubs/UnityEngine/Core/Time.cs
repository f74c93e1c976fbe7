// Stand-in for Unity's Time: a fixed 0.02 s step per frame (see EngineLoop).
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		internal static void Reset() { deltaTime = time = realtimeSinceStartup = 0f; timeScale = 1f; frameCount = 0; }
	}
}
