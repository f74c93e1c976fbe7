// Stand-in for Unity's YieldInstruction, WaitForSeconds, WaitForEndOfFrame, Coroutine and AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal object wait;
		internal int frame, tick;
		internal float until;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal int frame;
		public bool isDone { get; internal set; }
		/// <summary>
		/// Jumps from 0 to 1 here; Unity reports in-between values.
		/// </summary>
		public float progress { get; internal set; }
	}
}
