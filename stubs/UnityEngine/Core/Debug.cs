// Stand-in for Unity's Debug: one line per message on standard output.
using System;
using System.Diagnostics;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogError(object message) { Console.WriteLine("Error: " + (message is Exception e ? Describe(e) : message)); }
		public static void LogException(Exception e) { LogError(e); }
		/// <summary>
		/// Exceptions print on one line with caller names, not Unity's full multi-line stack trace.
		/// </summary>
		static string Describe(Exception e)
		{
			string s = e.GetType().Name + ": " + e.Message.Replace('\n', ' ');
			string sep = " at ";
			foreach (StackFrame f in new StackTrace(e, false).GetFrames())
			{
				Type t = f.GetMethod()?.DeclaringType;
				if (t == null || t.Namespace != null && t.Namespace.StartsWith("System") || t == typeof(EngineLoop) || t.DeclaringType == typeof(EngineLoop)) continue;
				s += sep + t.Name + "." + f.GetMethod().Name;
				sep = " < ";
			}
			return s;
		}
	}
}
