// Stand-in for the Unity engine: Time, Random, Debug, Application and PlayerPrefs (kept in a file in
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
		static float s_Time, s_Delta;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_Delta; } }

		internal static void Advance(float dt) {
			s_Delta = dt;
			s_Time += dt;
		}

		internal static void Reset() {
			s_Time = s_Delta = 0;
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

		// max is exclusive; returns min when max <= min.
		public static int Range(int min, int max) { return max > min ? min + Rng.Next(max - min) : min; }
		// max is inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static float value { get { return (float)(Rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class Application
	{
		internal static string s_LoadedLevelName = "";

		public static int targetFrameRate = -1;
		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		// The level is loaded at the end of the frame (StandIn.Step).
		public static void LoadLevel(string name) { StandIn.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return StandIn.LoadLevelAsync(name); }

		internal static void Reset() {
			s_LoadedLevelName = "";
			targetFrameRate = -1;
		}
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
			foreach (string line in File.ReadAllLines(s_File)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[0]), v = Unescape(p[2]);
				if (p[1] == "i") s_Prefs[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else s_Prefs[key] = v;
			}
		}

		public static void Save() {
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Prefs) {
				string type = p.Value is int ? "i" : "s";
				string v = System.Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				sb.Append(Escape(p.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(s_File));
			File.WriteAllText(s_File, sb.ToString());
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

		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static int GetInt(string key) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
	}
}
