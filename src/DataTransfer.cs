using System;
using System.Collections;
using System.Collections.Generic;
using ClientServerCommunication;
using UnityEngine;

/// <summary>
/// The game's client of its server, in coroutines started with StartCoroutine. Each request goes
/// out at once and its answer comes a frame later, as a network reply would.
/// </summary>
public static class DataTransfer
{
	/// <summary>
	/// Uploads the profile (a base64 save string) with the player's name under this device's id.
	/// </summary>
	public static IEnumerator Save(string profile)
	{
		GameServer.SaveProfile(Static.GetUniqueID(), profile, PPlayer.name);
		yield return null;
	}

	/// <summary>
	/// Asks for this device's record and takes the PvP rating the server keeps for it.
	/// </summary>
	public static IEnumerator GetSelfInfo()
	{
		string udid = Static.GetUniqueID();
		yield return null;
		PlayerRecord self = GameServer.GetPlayer(udid);
		// A device the server has never seen gets no answer.
		if (self == null)
			yield break;
		PPlayer.resources[ResourceType.RatingPvP] = self.elo;
	}

	/// <summary>
	/// Asks for an opponent with an Elo near elo and hands it to callback with slot. Players already
	/// in PPlayer.pvpEnemies are left out, including those placed by earlier replies of the same
	/// frame, since the answer is made when it arrives. No callback when nobody is left.
	/// </summary>
	public static IEnumerator GetEnemyInfo(int elo, int slot, Action<PvpInfo, int> callback)
	{
		string udid = Static.GetUniqueID();
		yield return null;
		List<string> excluded = new List<string>();
		foreach (PvpInfo enemy in PPlayer.pvpEnemies)
		{
			if (enemy != null && enemy.udid != null)
				excluded.Add(enemy.udid);
		}
		PlayerRecord opponent = GameServer.FindOpponent(udid, elo, excluded);
		if (opponent == null)
			yield break;
		PvpInfo info = new PvpInfo();
		info.udid = opponent.udid;
		info.elo = opponent.elo;
		info.name = opponent.name;
		info.avatar = opponent.avatar;
		callback(info, slot);
	}

	/// <summary>
	/// Sends the defence rating.
	/// </summary>
	public static IEnumerator SaveRating(int rating)
	{
		GameServer.SaveRating(Static.GetUniqueID(), rating);
		yield return null;
	}
}
