// Stand-in for BepInEx, the mod loader: the plug-in attribute, the plug-in base class, its log and its
// config file, written from what the plug-in calls.
using System.Globalization;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin(string GUID, string Name, string Version) : Attribute
	{
		public string GUID { get; } = GUID;
		public string Name { get; } = Name;
		public string Version { get; } = Version;
	}

	public static class Paths
	{
		/// <summary>The folder of the plug-ins' config files, BepInEx/config under the working directory.</summary>
		public static string ConfigPath { get; set; } = Path.Combine("BepInEx", "config");
	}

	/// <summary>
	/// A plug-in's log and config are named after its own [BepInPlugin].
	/// </summary>
	public abstract class BaseUnityPlugin : MonoBehaviour
	{
		protected ManualLogSource Logger { get; }
		protected ConfigFile Config { get; }

		protected BaseUnityPlugin()
		{
			var info = GetType().GetCustomAttribute<BepInPlugin>()!;
			Logger = new ManualLogSource(info.Name);
			Config = new ConfigFile(Path.Combine(Paths.ConfigPath, info.GUID + ".cfg"));
		}
	}
}

namespace BepInEx.Logging
{
	public class ManualLogSource(string sourceName)
	{
		public void LogInfo(object data) => Console.WriteLine($"[Info   :{sourceName}] {data}");
	}
}

namespace BepInEx.Configuration
{
	/// <summary>
	/// A file of [Section] lines, each followed by its "key = value" lines. The saved values are read
	/// when the file is opened; binding an entry or giving one a new value writes the file again.
	/// </summary>
	public class ConfigFile
	{
		private readonly string path;
		private readonly Dictionary<(string, string), string> saved = new();
		private readonly List<(string Section, string Key, Func<object?> Value)> entries = new();

		public ConfigFile(string path)
		{
			this.path = path;
			if (!File.Exists(path))
				return;
			var section = "";
			foreach (var line in File.ReadAllLines(path).Select(line => line.Trim()))
			{
				if (line.StartsWith('[') && line.EndsWith(']'))
					section = line[1..^1];
				else if (line.Split('=', 2) is [var key, var value])
					saved[(section, key.Trim())] = value.Trim();
			}
		}

		public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue)
		{
			var entry = new ConfigEntry<T>(this, saved.TryGetValue((section, key), out var text)
				? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture)
				: defaultValue);
			entries.Add((section, key, () => entry.Value));
			Save();
			return entry;
		}

		internal void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path))!);
			File.WriteAllLines(path, entries.GroupBy(entry => entry.Section).SelectMany(section => section
				.Select(entry => $"{entry.Key} = {Convert.ToString(entry.Value(), CultureInfo.InvariantCulture)}")
				.Prepend($"[{section.Key}]").Append("")));
		}
	}

	public class ConfigEntry<T>(ConfigFile file, T value)
	{
		private T current = value;

		public T Value
		{
			get => current;
			set
			{
				if (EqualityComparer<T>.Default.Equals(current, value))
					return;
				current = value;
				file.Save();
			}
		}
	}
}
