// Stand-in for Unity's Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();
		// A fixed seed per run, so that a scripted run of the host plays the same way each time.
		internal static void Reset() { rng = new System.Random(1); }
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}
}
