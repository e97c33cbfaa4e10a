using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Loading screen, scene change, navigation grid, story progress and the defence battle. Scenes are
// not written: each test registers the objects its scene holds.
public class SceneTests
{
	// The started game, once its loading screen is done.
	static void StartGame()
	{
		Boot.Start();
		// AssertBackInTheCity runs the same four seconds before it expects NewCity, so the tests
		// take this as enough time for a level load to finish.
		StandIn.Run(4);
	}

	static T Find<T>() where T : Object
	{
		// Gives back an active object of type T, or null when there is none, since a null cast to
		// T stays null.
		return (T)Object.FindObjectOfType(typeof(T));
	}

	[Fact]
	public void LoadingScreenLoadsTheInitialSceneAndFadesOut()
	{
		Boot.Start();
		LoadingScene screen = Find<LoadingScene>();
		UISlider main = screen.transform.Find("MainBar").GetComponent<UISlider>();
		UISlider second = screen.transform.Find("SecondBar").GetComponent<UISlider>();
		ParticleSystem particles = screen.GetComponentInChildren<ParticleSystem>();
		UIPanel panel = screen.GetComponentInChildren<UIPanel>();

		// The loop ends once the screen is destroyed, because a destroyed Unity object tests
		// false, or after 600 frames.
		bool partway = false;
		for (int i = 0; i < 600 && screen; i++)
		{
			StandIn.Step();
			// The screen is checked again because the step may just have destroyed it. Only frames
			// with the main bar between 0 and 1 are counted.
			if (screen && main.value > 0 && main.value < 1)
			{
				partway = true;
				// The second bar must run 0.05 ahead of the main bar, clamped at 1, to 3 decimal
				// places: main 0.3 gives 0.35, and main 0.97 gives 1.
				Assert.Equal(Mathf.Clamp01(main.value + 0.05f), second.value, 3);
			}
		}

		Assert.True(partway);
		Assert.Equal("NewCity", Application.loadedLevelName);
		Assert.Equal(1f, second.value);
		Assert.False(particles.isPlaying);
		Assert.True(panel.alpha <= 0);
		// This fails if all 600 frames passed while the screen was still alive.
		Assert.False(screen);
	}

	[Fact]
	public void SceneChangeClosesCloudsLoadsTheSceneAndHandsItTheParam()
	{
		StartGame();
		SceneManager explore = null, battle = null;
		StandIn.RegisterScene("ExploreIsland", () => explore = new GameObject("Managers").AddComponent<ExploreSManager>());
		// The callbacks run when their scene loads, so explore and battle end up holding the
		// managers each load created.
		StandIn.RegisterScene("Arena", () => battle = new GameObject("Managers").AddComponent<SceneManager>());

		SceneParam param = new SceneParam { sceneName = "ExploreIsland", firstTransitionZoomIn = true };
		// The key is emptied first, so the next assert can only pass if LoadScene itself wrote the
		// profile.
		PlayerPrefs.SetString("current", string.Empty);
		Static.instance.LoadScene(param);
		// The profile is saved at once, the scene only once the clouds have closed.
		Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("current")));
		StandIn.Step();
		Assert.NotEqual("ExploreIsland", Application.loadedLevelName);
		Assert.True(Find<CloudsTransition>().cover > 0);

		StandIn.Run(3);
		Assert.Equal("ExploreIsland", Application.loadedLevelName);
		Assert.Same(explore, Static.instance.sManager);
		// The same param object is handed over, not a copy of it.
		Assert.Same(param, explore.param);
		Assert.Equal(0f, Find<CloudsTransition>().cover);

		Static.instance.LoadScene(new SceneParam { sceneName = "Arena" });
		StandIn.Run(3);
		Assert.Same(battle, Static.instance.sManager);

		// No name: back to the last explore scene.
		SceneParam back = new SceneParam();
		Static.instance.LoadScene(back);
		StandIn.Run(3);
		Assert.Equal("ExploreIsland", Application.loadedLevelName);
		// Reloading ExploreIsland runs its callback again, so explore is now the new manager, and
		// it must hold the nameless param.
		Assert.Same(back, explore.param);
	}

	[Fact]
	public void NavigationGridIsSizedFromGroundCollidersAndAreasAreMarked()
	{
		StartGame();
		Pathfinding.GridGraph grid = Static.instance.Pathfinding.astarData.graphs[0] as Pathfinding.GridGraph;
		// With nodes one unit across, node counts equal world sizes.
		grid.nodeSize = 1;
		// Only layer 8 counts as ground, and the ground collider below is put on it.
		grid.collision.heightMask = 1 << 8;
		BoxCollider ground = new GameObject("Ground").AddComponent<BoxCollider>();
		ground.gameObject.layer = 8;
		ground.transform.position = new Vector3(10, 0, 0);
		ground.size = new Vector3(20, 1, 8);
		// The cloud collider sits far away on the default layer. The sizes below only hold if it
		// is left out of the bounds.
		new GameObject("Cloud").AddComponent<BoxCollider>().transform.position = new Vector3(-100, 0, 0);

		Static.instance.InitNav();
		// The ground's size plus 32 nodes: 20 gives 52 and 8 gives 40.
		Assert.Equal(20 + 32, grid.Width);
		Assert.Equal(8 + 32, grid.Depth);
		Assert.Equal(10f, grid.center.x, 3);
		// The camera keeps within a quarter of the grid around the bounds' centre.
		GameCamera cam = Static.instance.MainCamera;
		cam.Focus(new Vector3(10, 0, 0));
		Vector3 atCentre = cam.transform.position;
		cam.Focus(new Vector3(1000, 0, 0));
		// A far focus stops 13 units from the centre's camera x, which is a quarter of the 52-node
		// width.
		Assert.Equal(atCentre.x + 13, cam.transform.position.x, 3);

		Unit wall = new GameObject("Wall").AddComponent<Unit>();
		Bounds area = new Bounds(new Vector3(10, 0, 0), new Vector3(2, 1, 2));
		// This 2 by 2 area, centred on a node-aligned point, covers four one-unit nodes. Each one
		// must turn unwalkable, carry penalty 7 and point to the wall.
		Utils.ApplyNavArea(area, false, 7, wall);
		List<Pathfinding.GraphNode> marked = grid.GetNodesInArea(area);
		Assert.Equal(4, marked.Count);
		Assert.False(marked[0].Walkable);
		Assert.Equal(7u, marked[0].Penalty);
		Assert.Same(wall, marked[0].unit);
		Assert.False(Utils.ApplyNavArea(new Bounds(new Vector3(0, 0, 10), new Vector3(2, 1, 2)), wall));

		// Given sizes centre the grid on the origin.
		Static.instance.InitNav(16, 12);
		// The given sizes replace the ones taken from the colliders: 16 by 12 gives 192 nodes.
		Assert.Equal(16 * 12, grid.nodes.Length);
		Assert.Equal(Vector3.zero, grid.center);
	}

	[Fact]
	public void StoryProgressFollowsTheRulesAndVictoriesCount()
	{
		StartGame();
		// Maps each episode to its count of completed levels. Episode 0 has 5 done, so level 5
		// passes the check and level 6 does not.
		PPlayer.episodeProgress = new Dictionary<int, int> { { 0, 5 }, { 1, 0 }, { 2, 0 } };
		Assert.True(Player.checkProgress(new Vector2(0, 5)));
		Assert.False(Player.checkProgress(new Vector2(0, 6)));
		Assert.Equal(new Vector2(0, 5), Player.lastCompleteMap);
		// Episode 0 has all 5 levels of the boot's story done: episode 1 is open.
		Assert.Equal(1, Player.unlockedEpisode);

		// A non-final battle on a saved level marks the enemy beaten; the final one completes it.
		Player player = Static.instance.Player;
		ExploreSManager.currentEpisode = 1;
		ExploreSManager.currentLevel = 0;
		string id = ExploreSManager.getScenID(new Vector2(1, 0));
		PExploreScenario scenario = new PExploreScenario { enemies = new List<bool> { false, false } };
		PPlayer.savedScenarios[id] = scenario;
		PPlayer.scenariosUnlock[id] = 1;
		// Indexes the scenario's enemies list, so the non-final victory must mark enemies[1].
		player.lastBattleID = 1;
		BattleSManager.finalBattle = false;
		player.ApplyVictory();
		Assert.True(scenario.enemies[1]);
		Assert.Equal(0, PPlayer.episodeProgress[1]);

		BattleSManager.finalBattle = true;
		player.ApplyVictory();
		Assert.Equal(1, PPlayer.episodeProgress[1]);
		// The final victory drops both of the level's saved entries and raises the episode's count
		// from 0 to 1.
		Assert.False(PPlayer.savedScenarios.ContainsKey(id));
		Assert.False(PPlayer.scenariosUnlock.ContainsKey(id));
		Assert.Equal(11, Player.currentMapNum);
	}

	/// <summary>
	/// Holds what the Defense scene callback creates, so a test can reach those objects once the
	/// scene is loaded.
	/// </summary>
	class Defence
	{
		public DefenseSManager manager;
		public DefenseUManager units;
		public SceneScenario tutorial;
	}

	// The defence scene: the portal the waves come from, the tutorial and the managers with their
	// wave generator, waves of 2.
	static Defence StartDefence(int waves, float battleTime, bool tutorialDone, int rating)
	{
		StartGame();
		Defence d = new Defence();
		GameObject attacker = StandIn.Prefab("Attacker", g => g.AddComponent<Attacker>());
		GameObject teleport = StandIn.Prefab("Teleport", g => { });
		StandIn.RegisterScene("Defense", () =>
		{
			d.tutorial = new GameObject("Tutorial").AddComponent<SceneScenario>();
			d.tutorial.duration = 1;
			GameObject managers = new GameObject("Managers");
			// Components added to an inactive object get no Awake until it is activated. Every
			// field is therefore set before the managers start.
			managers.SetActive(false);
			WaveGenerator generator = managers.AddComponent<WaveGenerator>();
			generator.attackerPrefab = attacker;
			generator.spawnPoint = new GameObject("Portal").transform;
			generator.wavesCount = waves;
			generator.waveSize = 2;
			d.units = managers.AddComponent<DefenseUManager>();
			d.manager = managers.AddComponent<DefenseSManager>();
			d.manager.battleTime = battleTime;
			d.manager.tutorial = d.tutorial;
			d.manager.teleport = teleport;
			managers.SetActive(true);
		});
		// These are set before LoadScene, so the battle starts with this tutorial state and
		// rating.
		PPlayer.tutorialComplete[TutorialLines.defTutor] = tutorialDone;
		PPlayer.resources[ResourceType.RatingTD] = rating;
		Static.instance.LoadScene(new SceneParam { sceneName = "Defense" });
		StandIn.Run(3);
		Assert.Equal("Defense", Application.loadedLevelName);
		return d;
	}

	static List<DamageDealer> Attackers()
	{
		// This only works while a battle scene is loaded. Any other uManager makes the as-cast
		// null, and GetEnemies then throws.
		return (Static.instance.uManager as BattleUManager).GetEnemies(UnitTeam.Attackers);
	}

	static void WinWave(Defence d)
	{
		foreach (DamageDealer unit in Attackers())
			unit.Damage(unit.HP);
		d.manager.BattleFinal(true);
	}

	static void AssertBackInTheCity()
	{
		StandIn.Run(4);
		Assert.Equal("NewCity", Application.loadedLevelName);
	}

	[Fact]
	public void DefenceTutorialWinsTheFirstBattleAndGoesBackToTheCity()
	{
		Defence d = StartDefence(3, 60, false, 0);
		int gold = PPlayer.resources[ResourceType.Gold];
		GUIManager.instance.AttackConfirm();
		// Two attackers, the waveSize set in StartDefence.
		Assert.Equal(2, Attackers().Count);

		WinWave(d);
		Assert.True(PPlayer.tutorialComplete[TutorialLines.defTutor]);
		Assert.Equal(20, PPlayer.resources[ResourceType.RatingTD]);
		Assert.Equal(20, d.units.resourcesLoot[ResourceType.RatingTD]);
		// The expected gold is the two killed attackers times 10.
		Assert.Equal(gold + 2 * 10, PPlayer.resources[ResourceType.Gold]);
		Assert.Same(d.tutorial, Static.instance.sScenario);
		AssertBackInTheCity();
	}

	[Fact]
	public void DefenceWonOverEveryWaveRaisesTheRatingAndKeepsTheBest()
	{
		Defence d = StartDefence(2, 60, true, 300);
		double stamp = Production.currentTimestamp;
		// The loss stamp starts at now. After the final win it must lie at least deIslingTime plus
		// TDWaitTime later.
		PPlayer.scenariosUnlock[Player.looseStamp] = stamp;
		GUIManager.instance.AttackConfirm();
		WinWave(d);
		// A won wave that is not the last one: the next one comes on the attack confirm.
		Assert.Equal(300, PPlayer.resources[ResourceType.RatingTD]);
		GUIManager.instance.AttackConfirm();
		Assert.Equal(2, Attackers().Count);

		WinWave(d);
		Assert.Equal(320, PPlayer.resources[ResourceType.RatingTD]);
		Assert.Equal(320, PPlayer.episodeProgress[-255]);
		Assert.True(PPlayer.scenariosUnlock[Player.looseStamp] >= stamp + Player.deIslingTime + Player.TDWaitTime);
		AssertBackInTheCity();
	}

	[Fact]
	public void DefenceLostCostsTheRating()
	{
		Defence d = StartDefence(2, 60, true, 500);
		GUIManager.instance.AttackConfirm();
		d.manager.BattleFinal(false);
		// A lost battle takes 10 off the rating, 500 down to 490, and the loot records the same
		// -10.
		Assert.Equal(490, PPlayer.resources[ResourceType.RatingTD]);
		Assert.Equal(-10, d.units.resourcesLoot[ResourceType.RatingTD]);
		AssertBackInTheCity();
		// The lowered rating reaches the game server.
		Assert.Equal(490, ClientServerCommunication.GameServer.GetPlayer(Static.GetUniqueID()).rating);
	}

	[Fact]
	public void DefenceRetreatBeforeAndAfterTheFirstWave()
	{
		// Before it: back to the city, where neither the combat menu nor its attack handler stays.
		Defence first = StartDefence(3, 60, true, 0);
		first.manager.Retreat();
		AssertBackInTheCity();
		Assert.Equal(0, PPlayer.resources[ResourceType.RatingTD]);
		Assert.False(Boot.Field<GameObject>(GUIManager.instance, "combatPanel").activeSelf);
		// After the retreat, a confirm must spawn nothing, which Find<Attacker> checks one frame
		// later.
		GUIManager.instance.AttackConfirm();
		StandIn.Step();
		Assert.Null(Find<Attacker>());

		Defence d = StartDefence(3, 60, true, 0);
		GUIManager.instance.AttackConfirm();
		WinWave(d);
		GUIManager.instance.AttackConfirm();
		int gold = PPlayer.resources[ResourceType.Gold];
		// One attacker of the second wave is hit before the retreat. The asserts below then expect
		// the first wave's 20 rating and unchanged gold.
		Attackers()[0].Damage(1000);
		d.manager.Retreat();
		// After it: a win without reward.
		Assert.Equal(20, PPlayer.resources[ResourceType.RatingTD]);
		Assert.Equal(gold, PPlayer.resources[ResourceType.Gold]);
		AssertBackInTheCity();
	}

	[Fact]
	public void DefenceTimeOverBringsTheNextWaveAndEndsTheLastOne()
	{
		StartDefence(2, 5, true, 0);
		GUIManager.instance.AttackConfirm();
		// 5.5 seconds runs past the 5-second battleTime given to StartDefence.
		StandIn.Run(5.5f);
		// Out of time in the first wave: the second comes on top of it.
		Assert.Equal(2 + 2, Attackers().Count);
		Assert.Equal("Defense", Application.loadedLevelName);

		StandIn.Run(5.5f);
		// Out of time in the last wave: the attackers vanish and the battle is won.
		Assert.Empty(Attackers());
		Assert.Equal(20, PPlayer.resources[ResourceType.RatingTD]);
		AssertBackInTheCity();
	}
}
