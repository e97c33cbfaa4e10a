// Stand-in for the game's server (reached by the game's DataTransfer and Onliner): in-process, no
// network. It keeps each device's record (uploaded profile, name, defence rating, PvP Elo) as a
// file in its data folder (env GAME_SERVER_PATH, default StandIn.DataPath/server), appends stat
// lines to stats.log there, and answers opponent requests from the roster of other players in
// roster.json beside the assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace ClientServerCommunication
{
	/// <summary>
	/// What the server knows of one player.
	/// </summary>
	[Serializable]
	public class PlayerRecord
	{
		public string udid;
		public string name;
		/// <summary>
		/// PvP rating, kept by the server; a new device starts at 0.
		/// </summary>
		public int elo;
		public int avatar;
		/// <summary>
		/// Defence rating last sent by the device.
		/// </summary>
		public int rating;
		/// <summary>
		/// The last uploaded profile (base64 save string).
		/// </summary>
		public string profile;
	}

	public static class GameServer
	{
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		public static string DataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_SERVER_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(StandIn.DataPath, "server") : path;
			}
		}

		static string RecordPath(string udid)
		{
			return Path.Combine(DataPath, "players", udid + ".json");
		}

		/// <summary>
		/// The device's record, or null when it never reached the server.
		/// </summary>
		public static PlayerRecord GetPlayer(string udid)
		{
			string path = RecordPath(udid);
			if (!File.Exists(path)) return null;
			return JsonSerializer.Deserialize<PlayerRecord>(File.ReadAllText(path), json);
		}

		/// <summary>
		/// Writes the record as it is (what the server's own side does, e.g. to set a player's Elo).
		/// </summary>
		public static void SavePlayer(PlayerRecord record)
		{
			string path = RecordPath(record.udid);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, JsonSerializer.Serialize(record, json));
		}

		static PlayerRecord GetOrCreate(string udid)
		{
			PlayerRecord record = GetPlayer(udid);
			if (record == null)
			{
				record = new PlayerRecord();
				record.udid = udid;
			}
			return record;
		}

		public static void SaveProfile(string udid, string profile, string name)
		{
			PlayerRecord record = GetOrCreate(udid);
			record.profile = profile;
			record.name = name;
			SavePlayer(record);
		}

		public static void SaveRating(string udid, int rating)
		{
			PlayerRecord record = GetOrCreate(udid);
			record.rating = rating;
			SavePlayer(record);
		}

		public static void SendStat(string udid, string text)
		{
			Directory.CreateDirectory(DataPath);
			File.AppendAllText(Path.Combine(DataPath, "stats.log"),
				DateTime.UtcNow.ToString("o") + "\t" + udid + "\t" + text + "\n");
		}

		/// <summary>
		/// The other players an opponent is chosen from (roster.json beside the assembly).
		/// </summary>
		public static List<PlayerRecord> Roster()
		{
			string dir = Path.GetDirectoryName(typeof(GameServer).Assembly.Location);
			string path = Path.Combine(dir, "stubs", "Server", "roster.json");
			return JsonSerializer.Deserialize<List<PlayerRecord>>(File.ReadAllText(path), json);
		}

		/// <summary>
		/// The roster player whose Elo is nearest elo (the first such one on a tie), leaving out the
		/// asking device and the excluded udids; null when none is left.
		/// </summary>
		public static PlayerRecord FindOpponent(string udid, int elo, ICollection<string> excluded)
		{
			PlayerRecord best = null;
			foreach (PlayerRecord candidate in Roster())
			{
				if (candidate.udid == udid || excluded != null && excluded.Contains(candidate.udid))
					continue;
				if (best == null || Math.Abs(candidate.elo - elo) < Math.Abs(best.elo - elo))
					best = candidate;
			}
			return best;
		}
	}
}
