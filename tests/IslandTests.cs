using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// Island tools (J24), copy of an object (J26) and tap forwarding (J28), on objects built as an
// island scene would hold them.
public class IslandTests : System.IDisposable
{
	// Nothing these tests set up (the Static asset, definitions, profile items) stays behind for
	// a later test's boot.
	public void Dispose()
	{
		StandIn.Reset();
		Static.instance = null;
		Item.RemoveAll();
		PItem.RemoveAll();
	}

	static void Fresh()
	{
		StandIn.Reset();
		Item.RemoveAll();
		PItem.RemoveAll();
	}

	// Static as the boot scene holds it, without running its boot (no messages in a prefab).
	static Static MakeStatic(bool explore)
	{
		Static st = null;
		StandIn.Prefab("Static", go => {
			st = go.AddComponent<Static>();
			if (explore) st.sManager = go.AddComponent<ExploreSManager>();
		});
		Static.instance = st;
		return st;
	}

	static T Define<T>(int id) where T : Data
	{
		T d = ScriptableObject.CreateInstance<T>();
		d.ID = id;
		Item.Push(d);
		return d;
	}

	static WallData Walls(int id, int levels)
	{
		WallData d = Define<WallData>(id);
		d.sprites = new List<Sprite>();
		for (int i = 0; i < levels * 4; i++) d.sprites.Add(new Sprite { name = id + ":" + i });
		return d;
	}

	static GameObject Child(Transform parent, string name, Vector3 localPos, string tag = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPos;
		if (tag != null) go.tag = tag;
		return go;
	}

	// A ground tile holding a wall: the wall's first child draws it.
	static SpriteRenderer WallTile(Transform island, Vector3 localPos)
	{
		GameObject tile = Child(island, "MapTile", localPos, "gr");
		tile.AddComponent<WallPlacer>();
		return Child(tile.transform, "look", Vector3.zero).AddComponent<SpriteRenderer>();
	}

	static GameObject Prefab(string name)
	{
		return StandIn.Prefab(name, go => go.AddComponent<SpriteRenderer>());
	}

	static BorderClouds CloudSet()
	{
		BorderClouds set = null;
		GameObject top = Prefab("top"), bottom = Prefab("bottom"), left = Prefab("left"), right = Prefab("right");
		GameObject neg2 = Prefab("neg2"), neg3 = Prefab("neg3"), pos2 = Prefab("pos2"), pos3 = Prefab("pos3");
		StandIn.Prefab("BorderClouds", go => {
			set = go.AddComponent<BorderClouds>();
			set.top = top; set.bottom = bottom; set.left = left; set.right = right;
			set.neg2 = new[] { neg2 }; set.neg3 = new[] { neg3 };
			set.pos2 = new[] { pos2 }; set.pos3 = new[] { pos3 };
		});
		return set;
	}

	static List<string> CloudPieces(Transform clouds)
	{
		List<string> result = new List<string>();
		foreach (Transform t in clouds) {
			Vector3 p = t.position;
			result.Add(t.name.Replace("(Clone)", "") + " " + string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", p.x, p.y, p.z));
		}
		result.Sort(System.StringComparer.Ordinal);
		return result;
	}

	[Fact]
	public void DoGridSnapsTilesAndStylesWallsByNeighbours()
	{
		Fresh();
		MakeStatic(false);
		WallData walls = Walls(80, 2);
		GameObject island = new GameObject("Island");
		IslandGrid grid = island.AddComponent<IslandGrid>();

		GameObject loose = Child(island.transform, "MapGround", new Vector3(1.4f, 0, 2.6f), "gr");
		// A raised tile slides back along the view diagonal: 1 up moves x and z by -0.6365.
		GameObject raised = Child(island.transform, "MapGround", new Vector3(3.3f, 1, 2.2f), "gr");
		GameObject decor = Child(island.transform, "Tree", new Vector3(0.3f, 0.7f, 0.2f));
		SpriteRenderer w00 = WallTile(island.transform, new Vector3(0.1f, 0, -0.2f));
		SpriteRenderer w10 = WallTile(island.transform, new Vector3(1, 0, 0));
		SpriteRenderer w01 = WallTile(island.transform, new Vector3(0, 0, 1));
		SpriteRenderer w11 = WallTile(island.transform, new Vector3(0.8f, 0, 1.3f));
		SpriteRenderer twin = WallTile(island.transform, new Vector3(1.2f, 0, 1));

		grid.doGrid();

		Assert.Equal(new Vector3(1, 0, 3), loose.transform.localPosition);
		Assert.Equal(new Vector3(3, 0, 2), raised.transform.localPosition);
		Assert.Equal(new Vector3(0.3f, 0.7f, 0.2f), decor.transform.localPosition);
		Assert.Equal(new Vector3(0, 0, 0), w00.transform.parent.localPosition);
		// Variation: 0 alone, 1 with a wall at -x, 2 with one at -z, 3 with both.
		Assert.Same(walls.sprites[0], w00.sprite);
		Assert.Same(walls.sprites[1], w10.sprite);
		Assert.Same(walls.sprites[2], w01.sprite);
		Assert.Same(walls.sprites[3], w11.sprite);
		// The second wall on a cell is left as it was.
		Assert.Null(twin.sprite);
	}

	[Fact]
	public void DoGridRenamesTilesUnderAnAnimatedParentByChildIndex()
	{
		Fresh();
		MakeStatic(false);
		Walls(80, 1);
		GameObject parent = new GameObject("AnimatedIsland");
		GameObject island = Child(parent.transform, "Island", Vector3.zero);
		IslandGrid grid = island.AddComponent<IslandGrid>();
		GameObject first = Child(island.transform, "oldMapGround", Vector3.zero, "gr");
		GameObject plain = Child(island.transform, "Rock", Vector3.zero, "gr");

		grid.doGrid();

		Assert.Equal("00MapGround", first.name);
		Assert.Equal("Rock", plain.name);
	}

	[Fact]
	public void SetLooksUsesTheUnitsOwnWallDataAndLevel()
	{
		Fresh();
		MakeStatic(false);
		WallData given = Walls(80, 3);
		WallData own = Walls(118, 3);
		GameObject wall = new GameObject("CityWall");
		SpriteRenderer look = Child(wall.transform, "look", Vector3.zero).AddComponent<SpriteRenderer>();
		WallPlacer placer = wall.AddComponent<WallPlacer>();
		Unit unit = wall.AddComponent<Unit>();
		unit.dataID = 118;
		unit.level = 3;

		placer.setLooks(given, 0, 1);

		Assert.Same(own, unit.data);
		Assert.Equal(2, placer.level);
		Assert.Same(own.sprites[2 * 4 + 1], look.sprite);
	}

	[Fact]
	public void SetLooksInAnExploreSceneTurnsAPlainWallIntoAnExploreBuilding()
	{
		Fresh();
		MakeStatic(true);
		WallData given = Walls(81, 2);
		WallData wallDef = Walls((int)ID.Wall, 2);
		GameObject wall = new GameObject("Wall");
		SpriteRenderer look = Child(wall.transform, "look", Vector3.zero).AddComponent<SpriteRenderer>();
		WallPlacer placer = wall.AddComponent<WallPlacer>();

		placer.setLooks(given, 0, 2);

		ExploreBuilding building = wall.GetComponent<ExploreBuilding>();
		Assert.NotNull(building);
		Assert.Same(wallDef, building.data);
		Assert.Equal(1, building.level);
		Assert.Same(wallDef.sprites[2], look.sprite);
	}

	[Fact]
	public void SetLooksSkipsAUnitWithUnknownData()
	{
		Fresh();
		MakeStatic(true);
		WallData given = Walls(80, 1);
		GameObject wall = new GameObject("Wall");
		SpriteRenderer look = Child(wall.transform, "look", Vector3.zero).AddComponent<SpriteRenderer>();
		WallPlacer placer = wall.AddComponent<WallPlacer>();
		wall.AddComponent<Unit>().dataID = 999;

		placer.setLooks(given, 0, 0);

		Assert.Null(look.sprite);
		Assert.True(wall.GetComponent<ExploreBuilding>() == null);
	}

	[Fact]
	public void DoCloudBordersASquareIsland()
	{
		Fresh();
		GameObject island = new GameObject("Island");
		IslandGrid grid = island.AddComponent<IslandGrid>();
		grid.clouds = CloudSet();
		for (int x = 0; x < 3; x++)
			for (int z = 0; z < 3; z++)
				Child(island.transform, "MapGround", new Vector3(x, 0, z), "gr");

		grid.doCloud();

		BorderClouds made = island.GetComponentInChildren<BorderClouds>();
		Assert.Equal("BorderClouds", made.name);
		Assert.Same(island.transform, made.transform.parent);
		// Corners on the outline's corner points, pieces half a cell outside the sides.
		Assert.Equal(new List<string> {
			"bottom 2.5,0,2.5", "left 2.5,0,-0.5",
			"neg2 -1,0,0.5", "neg2 0.5,0,-1",
			"pos2 0.5,0,3", "pos2 3,0,0.5",
			"right -0.5,0,2.5", "top -0.5,0,-0.5",
		}, CloudPieces(made.transform));
		// Pieces on x sides are mirrored and stretched.
		foreach (Transform t in made.transform) {
			if (t.name.StartsWith("neg2") && t.position.x < 0 || t.name.StartsWith("pos2") && t.position.x > 2)
				Assert.Equal(new Vector3(-1, 1.33f, 1), t.localScale);
		}

		// A second run clears the old border first.
		grid.doCloud();
		Assert.Equal(8, made.transform.childCount);
	}

	[Fact]
	public void DoCloudFollowsTheStepsOfAnLShapedIsland()
	{
		Fresh();
		GameObject island = new GameObject("Island");
		IslandGrid grid = island.AddComponent<IslandGrid>();
		grid.clouds = CloudSet();
		// A wide foot (x 0..4, z 0..1) and a tall column (x 0..1, z 2..4).
		for (int x = 0; x < 5; x++)
			for (int z = 0; z < 5; z++)
				if (z < 2 || x < 2) Child(island.transform, "MapGround", new Vector3(x, 0, z), "gr");

		grid.doCloud();

		BorderClouds made = island.GetComponentInChildren<BorderClouds>();
		Assert.Equal(new List<string> {
			// the outer corners; the corner where the column meets the foot stays open
			"bottom 1.5,0,4.5", "bottom 4.5,0,1.5",
			"left 4.5,0,-0.5",
			"neg3 -1,0,2", "neg3 2,0,-1",
			// along the column's +x side, and across the step on top of the foot
			"pos2 2,0,2.5", "pos2 2.5,0,2",
			"right -0.5,0,4.5", "top -0.5,0,-0.5",
		}, CloudPieces(made.transform));
	}

	[Fact]
	public void DoCloudLinesBothWallsOfANotch()
	{
		Fresh();
		GameObject island = new GameObject("Island");
		IslandGrid grid = island.AddComponent<IslandGrid>();
		grid.clouds = CloudSet();
		// A U: a foot (z 0..1) with two columns (x 0..1 and 3..4) up to z 4, the notch at x 2.
		for (int x = 0; x < 5; x++)
			for (int z = 0; z < 5; z++)
				if (z < 2 || x != 2) Child(island.transform, "MapGround", new Vector3(x, 0, z), "gr");

		grid.doCloud();

		BorderClouds made = island.GetComponentInChildren<BorderClouds>();
		Assert.Equal(new List<string> {
			"bottom 1.5,0,4.5", "bottom 4.5,0,4.5",
			"left 4.5,0,-0.5",
			// in the notch, one piece along each of its walls
			"neg2 2,0,2.5",
			"neg3 -1,0,2", "neg3 2,0,-1",
			"pos2 2,0,2.5",
			"pos3 5,0,2",
			"right -0.5,0,4.5", "right 2.5,0,4.5",
			"top -0.5,0,-0.5",
		}, CloudPieces(made.transform));
	}

	// An island with an altar, an enemy group and its border clouds, as an explore scene holds it.
	static BorderClouds ClearableIsland(out Altar altar, out MapEnemy enemy, AltarState altarState, bool looted)
	{
		GameObject island = new GameObject("Island");
		GameObject cloudsGo = Child(island.transform, "BorderClouds", Vector3.zero);
		BorderClouds clouds = cloudsGo.AddComponent<BorderClouds>();
		Child(cloudsGo.transform, "top", Vector3.zero).AddComponent<SpriteRenderer>();
		Child(cloudsGo.transform, "neg2", Vector3.one).AddComponent<SpriteRenderer>();
		altar = Child(island.transform, "Altar", new Vector3(1, 0, 1)).AddComponent<Altar>();
		altar.ID = 2;
		altar.state = altarState;
		enemy = Child(island.transform, "Goblins", new Vector3(2, 0, 0)).AddComponent<MapEnemy>();
		enemy.isLooted = looted;
		return clouds;
	}

	[Fact]
	public void BorderCloudsFadeOnceTheAltarIsLitAndTheEnemyLooted()
	{
		Fresh();
		PPlayer.resources = new Dictionary<ResourceType, int>();
		Altar altar;
		MapEnemy enemy;
		BorderClouds clouds = ClearableIsland(out altar, out enemy, AltarState.off, false);
		Attacker goblin = Child(enemy.transform, "Goblin", Vector3.zero).AddComponent<Attacker>();
		goblin.resourceType = ResourceType.Gold;
		goblin.amount = 5;

		clouds.init();
		StandIn.Step();
		Assert.True(clouds != null);

		// The altar is reported as lit while its own state still says off.
		altar.SendMessage("OnTap", Vector3.zero);
		Assert.Equal(AltarState.on, altar.state);
		StandIn.Step();
		Assert.True(clouds != null);

		enemy.SendMessage("OnTap", Vector3.zero);
		Assert.True(enemy.isLooted);
		Assert.Equal(5, PPlayer.resources[ResourceType.Gold]);
		SpriteRenderer sprite = clouds.GetComponentInChildren<SpriteRenderer>();
		StandIn.Run(0.5f);
		Assert.True(clouds != null);
		Assert.InRange(sprite.color.a, 0.01f, 0.99f);
		StandIn.Run(1f);
		Assert.True(clouds == null);

		// A looted group gives nothing more.
		enemy.SendMessage("OnTap", Vector3.zero);
		Assert.Equal(5, PPlayer.resources[ResourceType.Gold]);
	}

	[Fact]
	public void BorderCloudsOfAClearedIslandGoAtOnce()
	{
		Fresh();
		Altar altar;
		MapEnemy enemy;
		BorderClouds clouds = ClearableIsland(out altar, out enemy, AltarState.on, true);

		clouds.init();
		StandIn.Step();

		Assert.True(clouds == null);
	}

	[Fact]
	public void BorderCloudsStayWhileAnotherAltarIsOff()
	{
		Fresh();
		Altar altar;
		MapEnemy enemy;
		BorderClouds clouds = ClearableIsland(out altar, out enemy, AltarState.off, true);
		Altar other = Child(altar.transform.parent, "Altar2", Vector3.zero).AddComponent<Altar>();
		other.ID = 3;
		other.state = AltarState.off;

		clouds.init();
		altar.SendMessage("OnTap", Vector3.zero);
		StandIn.Run(1.5f);

		Assert.True(clouds != null);
	}

	static MeleeData Melee(int id, int hp)
	{
		MeleeData d = Define<MeleeData>(id);
		d.maxHP = new[] { hp, hp * 2 };
		return d;
	}

	static Attacker Soldier(Transform group, int id, Vector3 localPos)
	{
		Attacker a = Child(group, "Unit" + id, localPos).AddComponent<Attacker>();
		a.dataID = id;
		return a;
	}

	[Fact]
	public void RandomiseUnitsSetsUpAGuardedGroup()
	{
		Fresh();
		Melee(1, 40);
		Melee(3, 80);
		Melee(4, 120);
		GameObject group = new GameObject("Guards");
		group.transform.position = new Vector3(1.3f, 0.4f, 2.74f);
		UnitRoll roll = group.AddComponent<UnitRoll>();
		roll.joinSide = UnitTeam.Attackers;
		BattleBuilding tower = Child(group.transform, "Tower", new Vector3(0.4f, 0, 0.3f)).AddComponent<BattleBuilding>();
		Vector3[] spots = { new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 2) };
		Attacker goblin = Soldier(group.transform, 1, spots[0]);
		Attacker orc = Soldier(group.transform, 3, spots[1]);
		Attacker troll = Soldier(group.transform, 4, spots[2]);

		roll.randomiseUnits();

		Assert.Equal(new Vector3(1.5f, 0, 2.5f), group.transform.position);
		Assert.Equal(Vector3.zero, tower.transform.localPosition);
		Assert.Equal(UnitTeam.Attackers, tower.team);
		Assert.Equal(ResourceType.Gold, goblin.resourceType);
		Assert.Equal(5, goblin.amount);
		Assert.Equal(ResourceType.Gold, orc.resourceType);
		Assert.Equal(10, orc.amount);
		Assert.Equal(ResourceType.Stone, troll.resourceType);
		Assert.Equal(5, troll.amount);
		Assert.Equal(80, orc.HP);
		List<int> used = new List<int>();
		foreach (Attacker a in new[] { goblin, orc, troll }) {
			Assert.Equal(UnitTeam.Attackers, a.team);
			Assert.Same(tower.transform, a.defendObject);
			Assert.Equal(5f, a.searchRadius);
			// Each stands on one of the spots, moved by at most 0.01 either way.
			int spot = System.Array.FindIndex(spots, s => Mathf.Abs(s.x - a.transform.localPosition.x) <= 0.0101f
				&& Mathf.Abs(s.z - a.transform.localPosition.z) <= 0.0101f);
			Assert.True(spot >= 0);
			Assert.DoesNotContain(spot, used);
			used.Add(spot);
			Assert.Equal(0f, a.transform.localPosition.y);
		}
	}

	[Fact]
	public void RandomiseUnitsOnlyGroundsFloatingUnits()
	{
		Fresh();
		Melee(2, 30);
		GameObject group = new GameObject("Scouts");
		UnitRoll roll = group.AddComponent<UnitRoll>();
		Attacker floating = Soldier(group.transform, 2, new Vector3(2, 1, 3));
		Attacker standing = Soldier(group.transform, 2, new Vector3(0, 0, 0));

		roll.randomiseUnits();

		Assert.Equal("Floating Unit2", floating.name);
		Assert.Equal(2 - 0.6365f, floating.transform.localPosition.x, 4);
		Assert.Equal(0f, floating.transform.localPosition.y);
		Assert.Equal(3 - 0.6365f, floating.transform.localPosition.z, 4);
		// Nothing else is set up before the moved units are looked at.
		Assert.Null(standing.data);
		Assert.Equal(ResourceType.None, standing.resourceType);

		// Once grounded, the marker is dropped again.
		Assert.False(UnitRoll.checkFloating(new[] { floating, standing }));
		Assert.Equal("Unit2", floating.name);
	}

	[Fact]
	public void GroundUnitsKeepsAnUnguardedGroupInPlace()
	{
		Fresh();
		Melee(97, 60);
		Melee(9, 50);
		GameObject group = new GameObject("Camp");
		UnitRoll roll = group.AddComponent<UnitRoll>();
		Attacker shaman = Soldier(group.transform, 97, new Vector3(1, 0, 1));
		Attacker swordman = Soldier(group.transform, 9, new Vector3(2, 0, 1));
		shaman.defendObject = group.transform;

		roll.groundUnits();

		Assert.Equal(new Vector3(1, 0, 1), shaman.transform.localPosition);
		Assert.Equal(ResourceType.Gold, shaman.resourceType);
		Assert.Equal(10, shaman.amount);
		Assert.Equal(ResourceType.None, swordman.resourceType);
		foreach (Attacker a in new[] { shaman, swordman }) {
			Assert.Equal(UnitTeam.Defenders, a.team);
			Assert.Null(a.defendObject);
			Assert.Equal(8f, a.searchRadius);
		}
	}

	[Fact]
	public void CopyObjectsGivesTheTargetTheSourcesComponentsValuesAndChildren()
	{
		Fresh();
		Sprite face = new Sprite();
		GameObject source = new GameObject("Orc");
		source.transform.localScale = new Vector3(2, 2, 2);
		source.AddComponent<SpriteRenderer>().sprite = face;
		BoxCollider box = source.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.5f, 0);
		box.size = new Vector3(1, 2, 1);
		box.isTrigger = true;
		Attacker orc = source.AddComponent<Attacker>();
		orc.dataID = 3;
		orc.level = 2;
		orc.team = UnitTeam.Defenders;
		orc.resourceType = ResourceType.Iron;
		orc.amount = 7;
		Child(source.transform, "Shadow", new Vector3(0, 0, -0.5f));

		GameObject target = new GameObject("Placeholder");
		target.transform.position = new Vector3(4, 0, 4);
		target.AddComponent<Altar>().ID = 9;
		target.AddComponent<SpriteRenderer>();
		Child(target.transform, "OldChild", Vector3.zero);

		Utils.copyObjects(target, source);

		Assert.Equal("Orc", target.name);
		Assert.True(target.activeSelf);
		Assert.Equal(new Vector3(2, 2, 2), target.transform.localScale);
		Assert.Equal(new Vector3(4, 0, 4), target.transform.position);
		Assert.Same(face, target.GetComponent<SpriteRenderer>().sprite);
		BoxCollider copiedBox = target.GetComponent<BoxCollider>();
		Assert.Equal(new Vector3(1, 2, 1), copiedBox.size);
		Assert.Equal(new Vector3(0, 0.5f, 0), copiedBox.center);
		Assert.True(copiedBox.isTrigger);
		Attacker copied = target.GetComponent<Attacker>();
		Assert.Equal(3, copied.dataID);
		Assert.Equal(2, copied.level);
		Assert.Equal(UnitTeam.Defenders, copied.team);
		Assert.Equal(ResourceType.Iron, copied.resourceType);
		Assert.Equal(7, copied.amount);
		// Scripts the source lacks are kept.
		Assert.Equal(9, target.GetComponent<Altar>().ID);
		Assert.Equal(1, target.transform.childCount);
		Assert.Equal("Shadow", target.transform.GetChild(0).name);
		// The child keeps its place in the world: half a unit behind the doubled source.
		Assert.Equal(new Vector3(4, 0, 3), target.transform.GetChild(0).position);
		// The source is left as it was.
		Assert.Equal(1, source.transform.childCount);
		Assert.Equal("Orc", source.name);
	}

	[Fact]
	public void CopyComponentsDropsBuiltInComponentsTheSourceLacks()
	{
		Fresh();
		GameObject source = new GameObject("Source");
		source.AddComponent<BoxCollider>().size = new Vector3(3, 1, 3);
		GameObject target = new GameObject("Target");
		target.AddComponent<SpriteRenderer>();
		target.AddComponent<BoxCollider>();
		target.AddComponent<BoxCollider>();

		Utils.copyComponents(target, source);

		Assert.True(target.GetComponent<SpriteRenderer>() == null);
		// Same-type components pair up in order; the unpaired second collider goes.
		BoxCollider[] boxes = target.GetComponents<BoxCollider>();
		Assert.Single(boxes);
		Assert.Equal(new Vector3(3, 1, 3), boxes[0].size);
	}

	[Fact]
	public void TapsBubbleUpToTheAltar()
	{
		Fresh();
		GameObject altarGo = new GameObject("Altar");
		Altar altar = altarGo.AddComponent<Altar>();
		altar.ID = 4;
		GameObject stone = Child(altarGo.transform, "Stone", Vector3.zero);
		stone.AddComponent<Bubble>();
		GameObject glow = Child(stone.transform, "Glow", Vector3.zero);
		glow.AddComponent<Bubble>();
		List<int> heard = new List<int>();
		altar.tapped += id => heard.Add(id);

		glow.SendMessage("OnTap", new Vector3(1, 0, 1));

		Assert.Equal(new List<int> { 4 }, heard);
		Assert.Equal(AltarState.on, altar.state);

		// A lit altar does not report again.
		stone.SendMessage("OnTap", Vector3.zero);
		Assert.Single(heard);
	}

	[Fact]
	public void ATapOnABubbleWithoutParentIsDropped()
	{
		Fresh();
		GameObject lone = new GameObject("Bubble");
		lone.AddComponent<Bubble>();

		lone.SendMessage("OnTap", Vector3.zero);
	}

	[Fact]
	public void SavingAProfileWritesTheUnitsState()
	{
		Fresh();
		GameObject go = new GameObject("Barrack");
		go.transform.position = new Vector3(3, 0, -2);
		Barrack barrack = go.AddComponent<Barrack>();
		barrack.instanceID = 12;
		PBarrack first = new PBarrack();
		PBarrack own = new PBarrack();
		own.level = 2;
		barrack.pData = own;

		own.OnSave();

		Assert.Same(barrack, own.unit);
		Assert.Equal(new Vector3(3, 0, -2), own.pos);
		Assert.Equal(Application.loadedLevelName, own.sceneName);
		Assert.Equal(12, own.instanceID);
		Assert.Equal(2, own.level);
		Assert.Equal(1, barrack.index);
		// The level follows upgrades made on the profile.
		own.level = 3;
		Assert.Equal(3, barrack.level);
	}

	[Fact]
	public void RepopulateMatchesTheFiguresByABarrackToItsStacks()
	{
		Fresh();
		PPlayer.unitGrades = new Dictionary<int, int> { { 61, 2 } };
		GameObject sword1 = StandIn.Prefab("Swordman1", null), sword2 = StandIn.Prefab("Swordman2", null);
		GameObject bow1 = StandIn.Prefab("Crossbow1", null);
		CityMeleeData swordman = Define<CityMeleeData>(61);
		swordman.data = Define<MeleeData>(9);
		swordman.data.prefab = new[] { sword1, sword2 };
		CityMeleeData crossbow = Define<CityMeleeData>(62);
		crossbow.data = Define<MeleeData>(10);
		crossbow.data.prefab = new[] { bow1 };
		Barrack barrack = new GameObject("Barrack").AddComponent<Barrack>();
		PBarrack pb = new PBarrack();
		pb.level = 1;
		barrack.pData = pb;
		PUnitStack swords = new PUnitStack { id = 61, amount = 3 };
		PUnitStack bows = new PUnitStack { id = 62, amount = 2 };
		pb.units.Add(swords);
		pb.units.Add(bows);

		barrack.Repopulate();

		Assert.Equal(5, barrack.transform.childCount);
		Assert.Equal(3, Named(barrack.transform, "Swordman2(Clone)"));
		Assert.Equal(2, Named(barrack.transform, "Crossbow1(Clone)"));

		// Dismissed units leave; a dismissed stack takes all of its figures along.
		swords.amount = 1;
		pb.units.Remove(bows);
		barrack.Repopulate();
		StandIn.Step();
		Assert.Equal(1, barrack.transform.childCount);
		Assert.Equal(1, Named(barrack.transform, "Swordman2(Clone)"));

		// Once started, the barrack follows the units its queue pops.
		pb.queue.Add(new PUnitStack { id = 62, amount = 1 });
		pb.finishTimestamp = 1;
		pb.QueueScan();
		Assert.Equal(2, barrack.transform.childCount);
		Assert.Equal(1, Named(barrack.transform, "Crossbow1(Clone)"));
	}

	[Fact]
	public void DamageLowersHPAndShowsItOnTheHealthbar()
	{
		Fresh();
		Transform barPrefab = null;
		StandIn.Prefab("Healthbar", go => {
			go.AddComponent<UIPanel>();
			go.AddComponent<UISlider>();
			go.AddComponent<Healthbar>();
			barPrefab = go.transform;
		});
		Object.Instantiate(StandIn.Prefab("FloatingGUI", go => StandIn.SetField(go.AddComponent<FloatingGUI>(), "healthbarPrefab", barPrefab)));
		UnitData towerDef = Define<UnitData>((int)ID.ArrowTower);
		towerDef.maxHP = new[] { 100, 200 };
		BattleBuilding tower = new GameObject("Tower").AddComponent<BattleBuilding>();
		tower.dataID = (int)ID.ArrowTower;
		tower.level = 2;
		tower.Deserialize();
		Assert.Equal(200, tower.HP);

		tower.Damage(50);
		Healthbar bar = Object.FindObjectOfType<Healthbar>();
		Assert.Equal(150, tower.HP);
		Assert.Equal(0.75f, bar.GetComponent<UISlider>().value, 3);
		tower.Damage(100);
		Assert.Equal(0.25f, bar.GetComponent<UISlider>().value, 3);
		Assert.Single(Object.FindObjectsOfType<Healthbar>());

		// Brought to 0 the unit leaves the battle; the bar stays at its 1 percent least.
		tower.Damage(80);
		Assert.Equal(-30, tower.HP);
		Assert.Equal(0.01f, bar.GetComponent<UISlider>().value, 3);
		StandIn.Step();
		Assert.True(tower == null);
		// Further hits on a fallen unit change nothing.
		tower.Damage(10);
		Assert.Equal(-30, tower.HP);
	}

	static int Named(Transform parent, string name)
	{
		int n = 0;
		foreach (Transform t in parent) if (t.name == name) n++;
		return n;
	}
}
