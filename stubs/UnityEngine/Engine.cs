// Stand-in for the Unity engine's services: Time, Application, PlayerPrefs, Resources, Debug,
// Gizmos (which draw nothing, as there is no renderer), WaitForSeconds and the Inspector
// attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		internal static double time;
	}

	/// <summary>
	/// This stub has only five values, and systemLanguage maps every culture other than English,
	/// Turkish, French and Russian to Unknown; Unity's enum names many more languages.
	/// </summary>
	public enum SystemLanguage { English, Turkish, French, Russian, Unknown }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>Loads the scene at the end of the current frame.</summary>
		public static void LoadLevel(int index) => PlayerLoop.RequestLoad(index);

		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "en": return SystemLanguage.English;
					case "tr": return SystemLanguage.Turkish;
					case "fr": return SystemLanguage.French;
					case "ru": return SystemLanguage.Russian;
					default: return SystemLanguage.Unknown;
				}
			}
		}
	}

	/// <summary>Kept in the plain text file PlayerPrefs.txt in the working directory, one "key type value" line each.</summary>
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";
		private static Dictionary<string, object> prefs;

		private static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null)
					return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(FileName))
				{
					foreach (var line in File.ReadAllLines(FileName).Select(l => l.Split('\t')).Where(l => l.Length == 3))
						prefs[line[0]] = line[1] == "int" ? int.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
				}
				return prefs;
			}
		}

		private static void Set(string key, object value)
		{
			Prefs[key] = value;
			File.WriteAllLines(FileName, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}

		public static void SetInt(string key, int value) => Set(key, value);
		/// <summary>
		/// Tabs and line breaks become spaces in this stub, because the file keeps one
		/// tab-separated line per key. Unity stores the string as given.
		/// </summary>
		public static void SetString(string key, string value) => Set(key, value.Replace('\n', ' ').Replace('\t', ' '));
		public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static string GetString(string key) => Prefs.TryGetValue(key, out var v) && v is string s ? s : "";

		public static void DeleteAll()
		{
			Prefs.Clear();
			File.Delete(FileName);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>Loads Resources/NAME.txt beside the built assembly as a TextAsset, or null.</summary>
		public static Object Load(string path)
		{
			// Only a .txt file in a Resources folder beside the assembly is found, and always as a
			// TextAsset. Unity loads assets of any type built from Resources folders.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogException(Exception exception) => Console.WriteLine(exception);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
