using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Loading screen (J5), scene change (J6), navigation grid (J7), story progress (J9) and the defence
// battle (J23). Scenes are not written: each test registers the objects its scene holds.
public class SceneTests
{
	// The started game, once its loading screen is done.
	static void StartGame()
	{
		Boot.Start();
		StandIn.Run(4);
		// A new profile (firstInit) leaves the unlock stamps unset.
		PPlayer.scenariosUnlock = new Dictionary<string, double>();
	}

	static T Find<T>() where T : Object
	{
		Object[] found = Object.FindObjectsOfType(typeof(T));
		return found.Length > 0 ? (T)found[0] : null;
	}

	// J5
	[Fact]
	public void LoadingScreenLoadsTheInitialSceneAndFadesOut()
	{
		StandIn.Reset();
		GameObject city = null;
		StandIn.RegisterScene("NewCity", () => city = new GameObject("City"));

		GameObject screen = new GameObject("Loading");
		UISlider main = new GameObject("Main").AddComponent<UISlider>();
		UISlider second = new GameObject("Second").AddComponent<UISlider>();
		ParticleSystem particles = new GameObject("Particles").AddComponent<ParticleSystem>();
		UIPanel panel = new GameObject("Panel").AddComponent<UIPanel>();
		foreach (Component c in new Component[] { main, second, particles, panel })
			c.transform.parent = screen.transform;
		panel.alpha = 1;
		LoadingScene loading = screen.AddComponent<LoadingScene>();
		StandIn.SetField(loading, "mainSlider", main);
		StandIn.SetField(loading, "secondSlider", second);
		StandIn.SetField(loading, "particles", particles);
		StandIn.SetField(loading, "panel", panel);

		bool partway = false;
		for (int i = 0; i < 600 && screen; i++)
		{
			StandIn.Step();
			if (screen && main.value > 0 && main.value < 1)
			{
				partway = true;
				Assert.Equal(Mathf.Clamp01(main.value + 0.05f), second.value, 3);
			}
		}

		Assert.True(partway);
		Assert.Equal("NewCity", Application.loadedLevelName);
		Assert.True(city);
		Assert.Equal(1f, main.value);
		Assert.Equal(1f, second.value);
		Assert.True(panel.alpha <= 0);
		Assert.False(screen);
	}

	// J6
	[Fact]
	public void SceneChangeClosesCloudsLoadsTheSceneAndHandsItTheParam()
	{
		StartGame();
		SceneManager explore = null, battle = null;
		StandIn.RegisterScene("ExploreIsland", () => explore = new GameObject("Managers").AddComponent<SceneManager>());
		StandIn.RegisterScene("Arena", () => battle = new GameObject("Managers").AddComponent<SceneManager>());

		SceneParam param = new SceneParam();
		param.sceneName = "ExploreIsland";
		param.firstTransitionZoomIn = true;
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
		Assert.Same(param, explore.param);
		Assert.Equal("ExploreIsland", Static.instance.Player.lastExploreScene);
		Assert.Equal(0f, Find<CloudsTransition>().cover);

		SceneParam toArena = new SceneParam();
		toArena.sceneName = "Arena";
		Static.instance.LoadScene(toArena);
		StandIn.Run(3);
		Assert.Same(battle, Static.instance.sManager);
		Assert.Equal("ExploreIsland", Static.instance.Player.lastExploreScene);

		// No name: back to the last explore scene.
		SceneParam back = new SceneParam();
		Static.instance.LoadScene(back);
		StandIn.Run(3);
		Assert.Equal("ExploreIsland", Application.loadedLevelName);
		Assert.Same(back, explore.param);
		Assert.False(battle);
	}

	// J7
	[Fact]
	public void NavigationGridIsSizedFromGroundCollidersAndAreasAreMarked()
	{
		StartGame();
		Pathfinding.GridGraph grid = Static.instance.Pathfinding.astarData.graphs[0] as Pathfinding.GridGraph;
		grid.nodeSize = 1;
		grid.collision.heightMask = 1 << 8;

		BoxCollider ground = new GameObject("Ground").AddComponent<BoxCollider>();
		ground.gameObject.layer = 8;
		ground.transform.position = new Vector3(10, 0, 0);
		ground.size = new Vector3(20, 1, 8);
		BoxCollider other = new GameObject("Cloud").AddComponent<BoxCollider>();
		other.transform.position = new Vector3(-100, 0, 0);
		other.size = new Vector3(4, 1, 4);

		Static.instance.InitNav();
		Assert.Equal(20 + 32, grid.Width);
		Assert.Equal(8 + 32, grid.Depth);
		Assert.Equal(10f, grid.center.x, 3);
		Assert.Equal(52 * 40, grid.nodes.Length);

		Unit wall = new GameObject("Wall").AddComponent<Unit>();
		Bounds area = new Bounds(new Vector3(10, 0, 0), new Vector3(2, 1, 2));
		Utils.ApplyNavArea(area, false, 7, wall);
		List<Pathfinding.GraphNode> marked = grid.GetNodesInArea(area);
		Assert.Equal(4, marked.Count);
		foreach (Pathfinding.GraphNode node in marked)
		{
			Assert.False(node.Walkable);
			Assert.Equal(7u, node.Penalty);
			Assert.Same(wall, node.unit);
		}

		Unit tower = new GameObject("Tower").AddComponent<Unit>();
		Assert.True(Utils.ApplyNavArea(area, tower));
		Assert.Same(tower, grid.GetNodesInArea(area)[0].unit);
		Assert.False(Utils.ApplyNavArea(new Bounds(new Vector3(0, 0, 10), new Vector3(2, 1, 2)), tower));

		// Given sizes centre the grid on the origin.
		Static.instance.InitNav(16, 12);
		Assert.Equal(16, grid.Width);
		Assert.Equal(12, grid.Depth);
		Assert.Equal(Vector3.zero, grid.center);
		Assert.Equal(16 * 12, grid.nodes.Length);
		// The camera keeps within a quarter of the grid around the measured centre.
		Static.instance.MainCamera.Focus(new Vector3(10, 0, 0));
		Vector3 atCentre = Static.instance.MainCamera.transform.position;
		Static.instance.MainCamera.Focus(new Vector3(1000, 0, -1000));
		Assert.Equal(atCentre.x + 4, Static.instance.MainCamera.transform.position.x, 3);
		Assert.Equal(atCentre.z - 3, Static.instance.MainCamera.transform.position.z, 3);
	}

	static void SetStory(params int[] levels)
	{
		Static.instance.story.episodes = new List<GlobalMapManager.Episode>();
		foreach (int count in levels)
		{
			GlobalMapManager.Episode episode = new GlobalMapManager.Episode();
			for (int i = 0; i < count; i++)
				episode.pathNodes.Add(new GameObject("Node").transform);
			Static.instance.story.episodes.Add(episode);
		}
	}

	// J9
	[Fact]
	public void StoryProgressFollowsTheRulesAndVictoriesCount()
	{
		StartGame();
		SetStory(2, 3, 3);
		PPlayer.episodeProgress = new Dictionary<int, int> { { 0, 2 }, { 1, 0 }, { 2, 0 } };

		Assert.True(Player.checkProgress(new Vector2(0, 2)));
		Assert.False(Player.checkProgress(new Vector2(0, 3)));
		Assert.False(Player.checkProgress(new Vector2(5, 0)));
		Assert.True(Player.checkProgress(new Vector2(1, 0), new Vector2(1, 2)));
		Assert.Equal(new Vector2(0, 2), Player.lastCompleteMap);
		// Episode 0 has all its 2 levels done: episode 1 is open.
		Assert.Equal(1, Player.unlockedEpisode);
		Assert.Equal(10, Player.currentMapNum);

		// A battle on a saved explore level: a non-final one marks the enemy beaten.
		Player player = Static.instance.Player;
		ExploreSManager.currentEpisode = 1;
		ExploreSManager.currentLevel = 0;
		string id = ExploreSManager.getScenID(1, 0);
		PExploreScenario scenario = new PExploreScenario();
		scenario.enemies = new List<bool> { false, false };
		PPlayer.savedScenarios[id] = scenario;
		PPlayer.scenariosUnlock[id] = 1;
		player.lastBattleID = 1;
		BattleSManager.finalBattle = false;
		player.ApplyVictory();
		Assert.True(scenario.enemies[1]);
		Assert.Equal(0, PPlayer.episodeProgress[1]);

		// The final battle completes the level and forgets it.
		BattleSManager.finalBattle = true;
		player.ApplyVictory();
		Assert.Equal(1, PPlayer.episodeProgress[1]);
		Assert.False(PPlayer.savedScenarios.ContainsKey(id));
		Assert.False(PPlayer.scenariosUnlock.ContainsKey(id));
		Assert.Equal(new Vector2(1, 1), Player.lastCompleteMap);
		Assert.Equal(11, Player.currentMapNum);

		// Replaying an earlier level gives nothing.
		Player.GainProgress(1, 0);
		Assert.Equal(1, PPlayer.episodeProgress[1]);
		Player.GainProgress(1, 1);
		Assert.Equal(2, PPlayer.episodeProgress[1]);

		// Unlocking a level waits 2 hours, a side map (negative level) half an hour.
		player.unlockWait = new Vector2(2, 0);
		player.unlockEpisode();
		Assert.InRange(PPlayer.scenariosUnlock[ExploreSManager.getScenID(2, 0)] - Production.currentTimestamp, 2 * 3600 - 2, 2 * 3600);
		Assert.Equal(Vector2.zero, player.unlockWait);
		player.unlockWait = new Vector2(2, -1);
		player.unlockEpisode();
		Assert.InRange(PPlayer.scenariosUnlock[ExploreSManager.getScenID(new Vector2(2, -1))] - Production.currentTimestamp, 30 * 60 - 2, 30 * 60);
	}

	[Fact]
	public void VictoryInABattleGoesBackToTheExploreSceneWithTheWinCounted()
	{
		StartGame();
		StandIn.RegisterScene("ExploreIsland", () => new GameObject("Managers").AddComponent<ExploreSManager>());
		Attacker defender = null;
		StandIn.RegisterScene("Arena", () =>
		{
			new GameObject("Units").AddComponent<BattleUManager>();
			new GameObject("Managers").AddComponent<BattleSManager>().battleTime = 30;
			Attacker guard = new GameObject("Guard").AddComponent<Attacker>();
			guard.team = UnitTeam.Defenders;
			guard.dataID = 11;
			guard.Deserialize();
			defender = guard;
			Attacker hero = new GameObject("Hero").AddComponent<Attacker>();
			hero.team = UnitTeam.Attackers;
			hero.dataID = 9;
			hero.Deserialize();
		});
		SetStory(3, 3);
		PPlayer.episodeProgress = new Dictionary<int, int> { { 0, 1 }, { 1, 0 } };
		ExploreSManager.currentEpisode = 0;
		ExploreSManager.currentLevel = 1;

		SceneParam param = new SceneParam();
		param.sceneName = "ExploreIsland";
		Static.instance.LoadScene(param);
		StandIn.Run(3);
		// The explore scene keeps its level in the profile.
		Assert.True(PPlayer.savedScenarios[ExploreSManager.getScenID(0, 1)] is PExploreScenario);

		SceneParam toArena = new SceneParam();
		toArena.sceneName = "Arena";
		Static.instance.LoadScene(toArena);
		StandIn.Run(3);
		Static.instance.Player.lastBattleID = 0;
		BattleSManager.finalBattle = true;
		GUIManager.instance.AttackConfirm();
		StandIn.Step();
		Assert.Equal("Arena", Application.loadedLevelName);

		defender.Damage(defender.HP);
		StandIn.Run(3);
		Assert.Equal("ExploreIsland", Application.loadedLevelName);
		Assert.Equal(2, PPlayer.episodeProgress[0]);
		Assert.False(BattleSManager.finalBattle);
	}

	class Defence
	{
		public DefenseSManager manager;
		public DefenseUManager units;
		public Attacker guard;
		public SceneScenario tutorial;
	}

	// The defence scene: a guard to keep alive, the portal the waves come from, the tutorial and the
	// managers with their wave generator.
	static Defence RegisterDefence(int waves, float battleTime)
	{
		Defence d = new Defence();
		GameObject attacker = StandIn.Prefab("Attacker", g => g.AddComponent<Attacker>());
		GameObject teleport = StandIn.Prefab("Teleport", g => { });
		StandIn.RegisterScene("Defense", () =>
		{
			d.guard = new GameObject("Guard").AddComponent<Attacker>();
			d.guard.team = UnitTeam.Defenders;
			d.guard.dataID = 25;
			d.guard.Deserialize();
			GameObject portal = new GameObject("Portal");
			portal.transform.position = new Vector3(10, 0, 10);
			d.tutorial = new GameObject("Tutorial").AddComponent<SceneScenario>();
			d.tutorial.duration = 1;

			GameObject managers = new GameObject("Managers");
			managers.SetActive(false);
			WaveGenerator generator = managers.AddComponent<WaveGenerator>();
			generator.attackerPrefab = attacker;
			generator.spawnPoint = portal.transform;
			generator.defendObject = d.guard.transform;
			generator.wavesCount = waves;
			generator.firstWaveSize = 2;
			generator.waveGrowth = 1;
			d.units = managers.AddComponent<DefenseUManager>();
			d.manager = managers.AddComponent<DefenseSManager>();
			d.manager.playerTeam = UnitTeam.Defenders;
			d.manager.battleTime = battleTime;
			d.manager.tutorial = d.tutorial;
			d.manager.teleport = teleport;
			managers.SetActive(true);
		});
		return d;
	}

	static Defence StartDefence(int waves, float battleTime, bool tutorialDone, int rating)
	{
		StartGame();
		Defence d = RegisterDefence(waves, battleTime);
		PPlayer.tutorialComplete[TutorialLines.defTutor] = tutorialDone;
		PPlayer.resources[ResourceType.RatingTD] = rating;
		SceneParam param = new SceneParam();
		param.sceneName = "Defense";
		Static.instance.LoadScene(param);
		StandIn.Run(3);
		Assert.Equal("Defense", Application.loadedLevelName);
		return d;
	}

	static List<DamageDealer> Attackers()
	{
		return (Static.instance.uManager as BattleUManager).GetEnemies(UnitTeam.Attackers);
	}

	static void KillWave()
	{
		foreach (DamageDealer unit in Attackers())
			unit.Damage(unit.HP);
		StandIn.Step();
		StandIn.Step();
	}

	static int Gathered()
	{
		return PPlayer.resources[ResourceType.Wood] + PPlayer.resources[ResourceType.Stone]
			+ PPlayer.resources[ResourceType.Iron] + PPlayer.resources[ResourceType.Gold];
	}

	// J23
	[Fact]
	public void DefenceTutorialWinsTheFirstBattleAndGoesBackToTheCity()
	{
		Defence d = StartDefence(3, 60, false, 0);
		int gathered = Gathered();
		GUIManager.instance.AttackConfirm();
		Assert.Equal(2, Attackers().Count);

		KillWave();
		Assert.True(PPlayer.tutorialComplete[TutorialLines.defTutor]);
		Assert.Equal(20, PPlayer.resources[ResourceType.RatingTD]);
		Assert.Equal(20, d.units.resourcesLoot[ResourceType.RatingTD]);
		Assert.Equal(gathered + 2 * 10, Gathered());
		Assert.Same(d.tutorial, Static.instance.sScenario);

		StandIn.Run(4);
		Assert.Equal("NewCity", Application.loadedLevelName);
	}

	[Fact]
	public void DefenceWonOverEveryWaveRaisesTheRatingAndKeepsTheBest()
	{
		Defence d = StartDefence(2, 60, true, 300);
		double stamp = Production.currentTimestamp;
		PPlayer.scenariosUnlock[Player.looseStamp] = stamp;
		GUIManager.instance.AttackConfirm();
		KillWave();
		// A won wave that is not the last one: next wave on the attack confirm.
		Assert.Equal("Defense", Application.loadedLevelName);
		Assert.Equal(300, PPlayer.resources[ResourceType.RatingTD]);
		GUIManager.instance.AttackConfirm();
		Assert.Equal(3, Attackers().Count);

		KillWave();
		Assert.Equal(300 + 17, PPlayer.resources[ResourceType.RatingTD]);
		Assert.Equal(317, PPlayer.episodeProgress[-255]);
		Assert.True(PPlayer.scenariosUnlock[Player.looseStamp] >= stamp + 21600 + 1800);
		StandIn.Run(3);
		Assert.Equal("NewCity", Application.loadedLevelName);
	}

	[Fact]
	public void DefenceLostCostsTheRating()
	{
		Defence d = StartDefence(2, 60, true, 500);
		GUIManager.instance.AttackConfirm();
		int gathered = Gathered();
		d.guard.Damage(d.guard.HP);
		StandIn.Step();
		StandIn.Step();
		Assert.Equal(500 - 6, PPlayer.resources[ResourceType.RatingTD]);
		Assert.Equal(-6, d.units.resourcesLoot[ResourceType.RatingTD]);
		Assert.Equal(gathered, Gathered());
		StandIn.Run(3);
		Assert.Equal("NewCity", Application.loadedLevelName);
	}

	[Fact]
	public void DefenceRetreatBeforeAndAfterTheFirstWave()
	{
		Defence first = StartDefence(3, 60, true, 0);
		GUIManager.instance.AttackConfirm();
		first.manager.Retreat();
		StandIn.Run(3);
		// Within the first wave: simply back, nothing won.
		Assert.Equal("NewCity", Application.loadedLevelName);
		Assert.Equal(0, PPlayer.resources[ResourceType.RatingTD]);

		Defence d = StartDefence(3, 60, true, 0);
		GUIManager.instance.AttackConfirm();
		KillWave();
		GUIManager.instance.AttackConfirm();
		int gathered = Gathered();
		d.manager.Retreat();
		// After it: a win without reward.
		Assert.Equal(20, PPlayer.resources[ResourceType.RatingTD]);
		Assert.Equal(gathered, Gathered());
		StandIn.Run(3);
		Assert.Equal("NewCity", Application.loadedLevelName);
	}

	[Fact]
	public void DefenceTimeOverBringsTheNextWaveAndEndsTheLastOne()
	{
		Defence d = StartDefence(2, 5, true, 0);
		GUIManager.instance.AttackConfirm();
		Assert.Equal(2, Attackers().Count);
		StandIn.Run(5.5f);
		// Out of time in the first wave: the second comes on top of it.
		Assert.Equal(2 + 3, Attackers().Count);
		Assert.Equal("Defense", Application.loadedLevelName);

		StandIn.Run(5.5f);
		// Out of time in the last wave: the attackers vanish and the battle is won.
		Assert.Empty(Attackers());
		Assert.Equal(20, PPlayer.resources[ResourceType.RatingTD]);
		StandIn.Run(3);
		Assert.Equal("NewCity", Application.loadedLevelName);
	}
}
