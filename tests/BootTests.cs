using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BootTests
{
	// The boot scene keeps one Static with its GUI and pools, at 60 frames a second, focused on
	// the origin; the city loads and a second Static (a scene loaded again) destroys itself.
	[Fact]
	public void BootSpawnsTheGuiOnceAndKeepsOneStatic()
	{
		Static stat = Boot.Start();
		Assert.Equal(60, Application.targetFrameRate);
		Assert.NotNull(stat.transform.Find("GUI").GetComponent<GUIManager>());
		Assert.NotNull(stat.transform.Find("Pools").GetComponent<FloatingGUI>());

		// Static.Start runs the scene setup once: the camera looks at the origin.
		Assert.Equal(stat.MainCamera.offset * stat.MainCamera.zoom, stat.MainCamera.transform.position);
		StandIn.Run(3);
		Assert.Equal("NewCity", Application.loadedLevelName);
		GameObject copy = (GameObject)Object.Instantiate(stat.gameObject);
		StandIn.Step();
		Assert.False(copy);
		Assert.Same(stat, Static.instance);
		Assert.Single(Object.FindObjectsOfType(typeof(GUIManager)));
	}

	// A fresh start loads the boot scene's DefaultProfile: the new player's city with the castle
	// and one of each building that castle level 1 allows.
	[Fact]
	public void FreshStartLoadsTheStartingCity()
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { Boot.Start(); }
		finally { Console.SetOut(console); }

		Assert.DoesNotContain("Player Data is null", log.ToString());
		Assert.Equal(1, PPlayer.castleLevel);
		Assert.Equal(500, PPlayer.resources[ResourceType.Gem]);
		Assert.Equal((int)ID.HumanCamp, Assert.Single(Production.barracks).id);
		Assert.Equal(1, Production.labs.level);
		Assert.Equal(new[] { ResourceType.Gold, ResourceType.Wood }, PItem.GetAll<PMine>().Select(m => m.type));
		Assert.Equal(new[] { ResourceType.Gold, ResourceType.Wood }, PItem.GetAll<PStore>().Select(m => m.type));
		Assert.Equal(9, PItem.GetAll().Count);
	}

	// Sounds play only with SFX on, at half volume off screen; music follows its switch and
	// the scene kind.
	[Fact]
	public void SoundsAndMusicFollowTheirSwitches()
	{
		Static stat = Boot.Start();
		AudioController.played.Clear();
		SoundManager.SetSFX(false);
		SoundManager.Play("Hit", Vector3.zero);
		Assert.Empty(AudioController.played);

		Assert.True(SoundManager.ToggleSFX());
		SoundManager.Play("Hit", stat.MainCamera.transform.position + new Vector3(0, 0, -1000));
		Assert.Equal(0.5f, AudioController.played.Last().volume);

		SoundManager.SetMusic(true);
		Assert.Equal("Explore", AudioController.currentMusic);
		SoundManager.CheckMusic(true);
		Assert.Equal("Battle", AudioController.currentMusic);
		Assert.False(SoundManager.ToggleMusic());
		Assert.Null(AudioController.currentMusic);
		Assert.Equal(0, AudioController.GetCategoryVolume("Music"));
	}

	// The device id is stable and the network is reported.
	[Fact]
	public void DeviceIdIsStable()
	{
		string id = Static.GetUniqueID();
		Assert.False(string.IsNullOrEmpty(id));
		Assert.Equal(id, Static.GetUniqueID());
		Assert.Equal(iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork, Player.NetworkIsAvailable());
	}
}
