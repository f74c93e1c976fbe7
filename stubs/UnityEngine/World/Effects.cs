// Stand-in for Unity's ParticleSystem and Animation: they keep their state and show nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startSize = 1f;

		public void Play() { }
	}

	// Play runs a clip of a fixed second of game time.
	public class Animation : Behaviour
	{
		float end = -1f;

		public bool isPlaying { get { return Time.time < end; } }

		public void Play() { end = Time.time + 1f; }
	}
}
