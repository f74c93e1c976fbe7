// Stand-in for Unity's SystemInfo: this machine's memory and cores; the device model from UNITY_DEVICE_MODEL.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize
		{
			get
			{
				string line = File.Exists("/proc/meminfo") ? File.ReadLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith("MemTotal:")) : null;
				if (line != null) return (int)(long.Parse(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]) / 1024);
				return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
			}
		}
		/// <summary>
		/// Unity reads the real hardware model instead.
		/// </summary>
		public static string deviceModel { get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_MODEL") ?? "PC"; } }
	}
}
