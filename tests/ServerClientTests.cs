using System;
using ClientServerCommunication;
using UnityEngine;
using Xunit;

// The game's server client: profile upload, PvP opponents and the defence rating (in SceneTests),
// reaching the in-process server stand-in.
public class ServerClientTests
{
	static string udid;

	static void StartGame()
	{
		Boot.Start();
		udid = Static.GetUniqueID();
	}

	[Fact]
	public void DataLoaderUploadsTheProfileEveryFiveMinutesAfterAMinuteAndOnQuit()
	{
		StartGame();
		PPlayer.name = "Tester";
		StandIn.Run(58, 0.5f);
		Assert.Null(GameServer.GetPlayer(udid));

		StandIn.Run(3, 0.5f);
		PlayerRecord record = GameServer.GetPlayer(udid);
		Assert.Equal("Tester", record.name);
		Assert.NotEmpty(Convert.FromBase64String(record.profile));

		// The server keeps the PvP rating; the next upload brings it back with the self info.
		record.elo = 640;
		GameServer.SavePlayer(record);
		StandIn.Run(290, 0.5f);
		Assert.NotEqual(640, PPlayer.resources[ResourceType.RatingPvP]);
		StandIn.Run(12, 0.5f);
		Assert.Equal(640, PPlayer.resources[ResourceType.RatingPvP]);

		PPlayer.name = "Quitter";
		StandIn.Quit();
		Assert.Equal("Quitter", GameServer.GetPlayer(udid).name);
	}

	[Fact]
	public void CheckEnemyListExpiresALostIslandAndFillsThreeEmptySlotsByElo()
	{
		StartGame();
		StandIn.Run(1);
		// Islands 1..22 (slots 0..21), each linked to the player's own island.
		IslandIcon[] islands = new IslandIcon[23];
		for (int i = 0; i < islands.Length; i++)
		{
			islands[i] = new GameObject("Island" + i).AddComponent<IslandIcon>();
			IslandIcon.IslandConnection link = new IslandIcon.IslandConnection();
			link.islandID = 0;
			islands[i].pvpConnections = new IslandIcon.IslandConnection[] { link };
		}
		Player.initArrows(islands);
		PPlayer.tutorialComplete[TutorialLines.defTutor] = true;
		PPlayer.resources[ResourceType.RatingPvP] = 1000;
		PPlayer.pvpEnemies = new PvpInfo[22];
		PPlayer.pvpEnemies[5] = new PvpInfo { udid = "x", elo = -1 };
		PPlayer.pvpEnemies[6] = new PvpInfo { udid = "y", elo = -1 };
		double stamp = Production.currentTimestamp - 10;
		PPlayer.scenariosUnlock[Player.looseStamp] = stamp;

		Player.checkEnemyList();
		// One loss period is over: the highest lost island goes, the stamp moves on one period.
		Assert.Null(PPlayer.pvpEnemies[6]);
		Assert.Equal(-1, PPlayer.pvpEnemies[5].elo);
		Assert.Equal(stamp + Player.deIslingTime, PPlayer.scenariosUnlock[Player.looseStamp]);
		Assert.Null(PPlayer.pvpEnemies[0]);

		StandIn.Step();
		// Slots 0, 1, 2 ask for Elo 656, 699, 738: the nearest roster players not yet on the map.
		Assert.Equal("Astrid", PPlayer.pvpEnemies[0].name);
		Assert.Equal(580, PPlayer.pvpEnemies[0].elo);
		Assert.Equal("Leif", PPlayer.pvpEnemies[1].name);
		Assert.Equal("Freya", PPlayer.pvpEnemies[2].name);
		Assert.Null(PPlayer.pvpEnemies[3]);
		Assert.Equal(0, Player.arrows[1]);
	}
}
