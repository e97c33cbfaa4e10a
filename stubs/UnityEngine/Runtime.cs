// Stand-in for the Unity engine: Time, Random, Debug, Application, Screen and PlayerPrefs (kept in a file in
// StandIn.DataPath).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static float s_Time, s_Delta, s_Unscaled, s_UnscaledDelta;
		static int s_FrameCount;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_Delta; } }
		public static float unscaledTime { get { return s_Unscaled; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
		public static float realtimeSinceStartup { get { return s_Unscaled; } }
		public static float timeSinceLevelLoad { get { return s_Time; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float timeScale = 1;

		internal static void Advance(float dt) {
			s_UnscaledDelta = dt;
			s_Unscaled += dt;
			s_Delta = dt * timeScale;
			s_Time += s_Delta;
			s_FrameCount++;
		}

		internal static void Reset() {
			s_Time = s_Delta = s_Unscaled = s_UnscaledDelta = 0;
			s_FrameCount = 0;
			timeScale = 1;
		}
	}

	// Seeded from env GAME_RANDOM_SEED when given (read again on StandIn.Reset).
	public static class Random
	{
		static System.Random s_Rng;

		static System.Random Rng { get { if (s_Rng == null) Reseed(); return s_Rng; } }

		internal static void Reseed() {
			int seed;
			string s = Environment.GetEnvironmentVariable("GAME_RANDOM_SEED");
			s_Rng = !string.IsNullOrEmpty(s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out seed) ? new System.Random(seed) : new System.Random();
		}

		public static void InitState(int seed) { s_Rng = new System.Random(seed); }

		// max is exclusive; returns min when max <= min.
		public static int Range(int min, int max) { return max > min ? min + Rng.Next(max - min) : min; }
		// max is inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static float value { get { return (float)(Rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor = 7, IPhonePlayer, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		internal static string s_LoadedLevelName = "";
		internal static int s_LoadedLevel;

		public static int targetFrameRate = -1;
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string persistentDataPath { get { return StandIn.DataPath; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static int loadedLevel { get { return s_LoadedLevel; } }

		// The level is loaded at the end of the frame (StandIn.Step).
		public static void LoadLevel(string name) { StandIn.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return StandIn.LoadLevelAsync(name); }
		public static void Quit() { StandIn.Quit(); }

		internal static void Reset() {
			s_LoadedLevelName = "";
			s_LoadedLevel = 0;
			targetFrameRate = -1;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static float dpi = 96;
	}

	// Kept in StandIn.DataPath/PlayerPrefs.txt, one "key<TAB>type<TAB>value" line per key (escaped); Save writes,
	// StandIn.Quit saves too, StandIn.Reset re-reads.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Prefs;
		static string s_File;

		static Dictionary<string, object> Prefs { get { if (s_Prefs == null) Load(); return s_Prefs; } }

		internal static void Load() {
			s_Prefs = new Dictionary<string, object>();
			s_File = Path.Combine(StandIn.DataPath, "PlayerPrefs.txt");
			if (!File.Exists(s_File)) return;
			foreach (string line in File.ReadAllLines(s_File, Encoding.UTF8)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[0]), v = Unescape(p[2]);
				if (p[1] == "i") s_Prefs[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[1] == "f") s_Prefs[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else s_Prefs[key] = v;
			}
		}

		public static void Save() {
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Prefs) {
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string v = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				sb.Append(Escape(p.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(s_File));
			File.WriteAllText(s_File, sb.ToString(), Encoding.UTF8);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }

		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}
}
