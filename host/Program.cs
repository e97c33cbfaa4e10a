// The start: does Unity's part for the game. Builds the boot scene, runs frames for the seconds given
// on the command line (5 by default) and quits; the log goes to the console.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5;
		StandIn.Reset();
		Debug.Log("data folder: " + StandIn.DataPath);
		BootScene.Build();
		StandIn.Run(seconds);
		Debug.Log("scene: " + Application.loadedLevelName + ", gold " + PPlayer.resources[ResourceType.Gold]
			+ ", gems " + PPlayer.resources[ResourceType.Gem] + ", castle level " + PPlayer.castleLevel);
		StandIn.Quit();
	}
}
