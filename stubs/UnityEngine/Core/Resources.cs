// Stand-in for Unity's Resources: prefabs and assets come from builders the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Func<Object>> builders = new Dictionary<string, Func<Object>>();
		public static void Register(string path, Func<Object> build) { builders[path] = build; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			if (!builders.TryGetValue(path, out var build)) return null;
			EngineLoop.assetDepth++;
			// Each Load builds a new object, whereas Unity returns the same asset every time.
			try { Object o = build(); return type.IsInstanceOfType(o) ? o : null; }
			finally { EngineLoop.assetDepth--; }
		}
	}
}
