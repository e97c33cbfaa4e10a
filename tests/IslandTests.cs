using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// Island tools, copy of an object, tap forwarding and the units' own rules, on objects built as
// an island scene would hold them.
public class IslandTests : System.IDisposable
{
	// Nothing these tests set up (the Static asset, definitions, profile items) stays behind for
	// a later test's boot.
	public void Dispose()
	{
		Fresh();
		Static.instance = null;
	}

	static void Fresh()
	{
		StandIn.Reset();
		Item.RemoveAll();
		PItem.RemoveAll();
	}

	// Static as the boot scene holds it, without running its boot (no messages in a prefab).
	static void MakeStatic(bool explore)
	{
		StandIn.Prefab("Static", go => {
			Static.instance = go.AddComponent<Static>();
			if (explore) Static.instance.sManager = go.AddComponent<ExploreSManager>();
		});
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
		for (int i = 0; i < levels * 4; i++) d.sprites.Add(new Sprite());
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

	// A wall: its first child draws it.
	static SpriteRenderer Wall(Transform parent, Vector3 localPos, string tag = "gr")
	{
		GameObject tile = Child(parent, "MapTile", localPos, tag);
		tile.AddComponent<WallPlacer>();
		return Child(tile.transform, "look", Vector3.zero).AddComponent<SpriteRenderer>();
	}

	[Fact]
	public void DoGridSnapsTilesAndStylesWallsByNeighbours()
	{
		Fresh();
		MakeStatic(false);
		WallData walls = Walls(80, 1);
		GameObject island = new GameObject("Island");
		// A raised tile slides back along the view diagonal: 1 up moves x and z by -0.6365.
		GameObject raised = Child(island.transform, "MapGround", new Vector3(3.3f, 1, 2.2f), "gr");
		SpriteRenderer w00 = Wall(island.transform, new Vector3(0.1f, 0, -0.2f));
		SpriteRenderer w10 = Wall(island.transform, new Vector3(1, 0, 0));
		SpriteRenderer w01 = Wall(island.transform, new Vector3(0, 0, 1));
		SpriteRenderer w11 = Wall(island.transform, new Vector3(0.8f, 0, 1.3f));

		island.AddComponent<IslandGrid>().doGrid();

		Assert.Equal(new Vector3(3, 0, 2), raised.transform.localPosition);
		Assert.Equal(Vector3.zero, w00.transform.parent.localPosition);
		// Variation: 0 alone, 1 with a wall at -x, 2 with one at -z, 3 with both.
		Assert.Same(walls.sprites[0], w00.sprite);
		Assert.Same(walls.sprites[1], w10.sprite);
		Assert.Same(walls.sprites[2], w01.sprite);
		Assert.Same(walls.sprites[3], w11.sprite);
	}

	[Fact]
	public void SetLooksUsesTheUnitsOwnWallDataAndLevel()
	{
		Fresh();
		MakeStatic(false);
		WallData own = Walls(118, 3);
		SpriteRenderer look = Wall(null, Vector3.zero, null);
		Unit unit = look.transform.parent.gameObject.AddComponent<Unit>();
		unit.dataID = 118;
		unit.level = 3;

		unit.GetComponent<WallPlacer>().setLooks(Walls(80, 3), 0, 1);

		Assert.Same(own, unit.data);
		Assert.Same(own.sprites[2 * 4 + 1], look.sprite);
	}

	[Fact]
	public void SetLooksInAnExploreSceneTurnsAPlainWallIntoAnExploreBuilding()
	{
		Fresh();
		MakeStatic(true);
		WallData wallDef = Walls((int)ID.Wall, 2);
		SpriteRenderer look = Wall(null, Vector3.zero, null);

		look.transform.parent.GetComponent<WallPlacer>().setLooks(Walls(81, 2), 0, 2);

		ExploreBuilding building = look.transform.parent.GetComponent<ExploreBuilding>();
		Assert.Same(wallDef, building.data);
		Assert.Equal(1, building.level);
		Assert.Same(wallDef.sprites[2], look.sprite);

		// A wall unit keeps its own ID and level.
		WallData own = Walls(118, 3);
		look = Wall(null, Vector3.zero, null);
		Unit unit = look.transform.parent.gameObject.AddComponent<Unit>();
		unit.dataID = 118;
		unit.level = 3;
		look.transform.parent.GetComponent<WallPlacer>().setLooks(Walls(81, 2), 0, 2);
		building = look.transform.parent.GetComponent<ExploreBuilding>();
		Assert.Same(own, building.data);
		Assert.Equal(3, building.level);
		Assert.Same(own.sprites[2 * 4 + 2], look.sprite);
	}

	static GameObject Prefab(string name)
	{
		return StandIn.Prefab(name, go => go.AddComponent<SpriteRenderer>());
	}

	[Fact]
	public void DoCloudLinesTheOutlineOfAnIslandWithANotch()
	{
		Fresh();
		GameObject island = new GameObject("Island");
		IslandGrid grid = island.AddComponent<IslandGrid>();
		GameObject top = Prefab("top"), bottom = Prefab("bottom"), left = Prefab("left"), right = Prefab("right");
		GameObject neg2 = Prefab("neg2"), neg3 = Prefab("neg3"), pos2 = Prefab("pos2"), pos3 = Prefab("pos3");
		StandIn.Prefab("BorderClouds", go => {
			BorderClouds set = grid.clouds = go.AddComponent<BorderClouds>();
			set.top = top; set.bottom = bottom; set.left = left; set.right = right;
			set.neg2 = new[] { neg2 }; set.neg3 = new[] { neg3 };
			set.pos2 = new[] { pos2 }; set.pos3 = new[] { pos3 };
		});
		// A U: a foot (z 0..1) with two columns (x 0..1 and 3..4) up to z 4, the notch at x 2.
		for (int x = 0; x < 5; x++)
			for (int z = 0; z < 5; z++)
				if (z < 2 || x != 2) Child(island.transform, "MapGround", new Vector3(x, 0, z), "gr");

		grid.doCloud();

		Transform made = island.GetComponentInChildren<BorderClouds>().transform;
		List<string> pieces = new List<string>();
		foreach (Transform t in made)
			pieces.Add(t.name.Replace("(Clone)", "") + string.Format(CultureInfo.InvariantCulture, " {0},{1}", t.position.x, t.position.z));
		pieces.Sort(System.StringComparer.Ordinal);
		// Corners on the outline's corner points, pieces half a cell outside it; in the notch one
		// piece along each of its walls.
		Assert.Equal(new List<string> {
			"bottom 1.5,4.5", "bottom 4.5,4.5", "left 4.5,-0.5", "neg2 2,2.5", "neg3 -1,2", "neg3 2,-1",
			"pos2 2,2.5", "pos3 5,2", "right -0.5,4.5", "right 2.5,4.5", "top -0.5,-0.5",
		}, pieces);

		// A second run clears the old border first.
		grid.doCloud();
		Assert.Equal(11, made.childCount);
	}

	// An island with an altar, an enemy group and its border clouds, as an explore scene holds it.
	static BorderClouds ClearableIsland(out Altar altar, AltarState altarState)
	{
		GameObject island = new GameObject("Island");
		GameObject clouds = Child(island.transform, "BorderClouds", Vector3.zero);
		Child(clouds.transform, "cloud", Vector3.zero).AddComponent<SpriteRenderer>();
		altar = Child(island.transform, "Altar", Vector3.one).AddComponent<Altar>();
		altar.ID = 2;
		altar.state = altarState;
		Child(island.transform, "Goblins", Vector3.zero).AddComponent<MapEnemy>().isLooted = true;
		return clouds.AddComponent<BorderClouds>();
	}

	[Fact]
	public void BorderCloudsFadeOnceTheLastAltarIsTapped()
	{
		Fresh();
		Altar altar;
		BorderClouds clouds = ClearableIsland(out altar, AltarState.off);
		clouds.init();
		StandIn.Run(1.5f);
		Assert.True(clouds != null);

		// The tapped altar counts as lit while its own state still says off.
		altar.SendMessage("OnTap", Vector3.zero);
		SpriteRenderer sprite = clouds.GetComponentInChildren<SpriteRenderer>();
		StandIn.Run(0.5f);
		Assert.InRange(sprite.color.a, 0.01f, 0.99f);
		StandIn.Run(1f);
		Assert.True(clouds == null);

		// Those of an island cleared already go at once.
		clouds = ClearableIsland(out altar, AltarState.on);
		clouds.init();
		StandIn.Step();
		Assert.True(clouds == null);
	}

	static Attacker Soldier(Transform group, int id, Vector3 localPos)
	{
		Attacker a = Child(group, "Unit" + id, localPos).AddComponent<Attacker>();
		a.dataID = id;
		return a;
	}

	// Unit roll
	[Fact]
	public void RandomiseUnitsSetsUpAGuardedGroup()
	{
		Fresh();
		Serializer.LoadDB();
		GameObject group = new GameObject("Guards");
		group.transform.position = new Vector3(1.3f, 0, 2.74f);
		UnitRoll roll = group.AddComponent<UnitRoll>();
		roll.joinSide = UnitTeam.Attackers;
		BattleBuilding tower = Child(group.transform, "Tower", new Vector3(0.4f, 0, 0.3f)).AddComponent<BattleBuilding>();
		Vector3[] spots = { new Vector3(1, 0, 0), new Vector3(-1, 0, 0) };
		Attacker goblin = Soldier(group.transform, 1, spots[0]);
		Attacker troll = Soldier(group.transform, 4, spots[1]);

		roll.randomiseUnits();

		Assert.Equal(new Vector3(1.5f, 0, 2.5f), group.transform.position);
		Assert.Equal(UnitTeam.Attackers, tower.team);
		Assert.Equal(ResourceType.Gold, goblin.resourceType);
		Assert.Equal(5, goblin.amount);
		Assert.Equal(ResourceType.Stone, troll.resourceType);
		Assert.Equal(400, troll.HP);
		foreach (Attacker a in new[] { goblin, troll }) {
			Assert.Equal(UnitTeam.Attackers, a.team);
			Assert.Same(tower.transform, a.defendObject);
			Assert.Equal(5f, a.searchRadius);
		}
		// Each stands on one of the spots, moved by at most 0.01 either way.
		Vector3 apart = goblin.transform.localPosition - troll.transform.localPosition;
		Assert.InRange(Mathf.Abs(apart.x), 1.98f, 2.02f);
	}

	[Fact]
	public void GroundUnitsGroundsFloatingUnitsAndKeepsThemInPlace()
	{
		Fresh();
		Serializer.LoadDB();
		GameObject group = new GameObject("Camp");
		UnitRoll roll = group.AddComponent<UnitRoll>();
		Attacker shaman = Soldier(group.transform, 97, new Vector3(2, 1, 3));
		Attacker swordman = Soldier(group.transform, 9, new Vector3(2, 0, 1));
		shaman.defendObject = group.transform;

		roll.groundUnits();

		Assert.Equal("Floating Unit97", shaman.name);
		Assert.Equal(new Vector3(2 - 0.6365f, 0, 3 - 0.6365f), shaman.transform.localPosition);
		Assert.Equal(new Vector3(2, 0, 1), swordman.transform.localPosition);
		Assert.Equal(10, shaman.amount);
		Assert.Equal(ResourceType.None, swordman.resourceType);
		Assert.Null(shaman.defendObject);
		Assert.Equal(8f, swordman.searchRadius);
		Assert.Equal(UnitTeam.Defenders, swordman.team);
	}

	[Fact]
	public void CopyObjectsGivesTheTargetTheSourcesComponentsValuesAndChildren()
	{
		Fresh();
		GameObject source = new GameObject("Orc");
		source.transform.localScale = new Vector3(2, 2, 2);
		source.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		Attacker orc = source.AddComponent<Attacker>();
		orc.dataID = 3;
		orc.amount = 7;
		Child(source.transform, "Shadow", new Vector3(0, 0, -0.5f));
		source.AddComponent<Animation>().AddClip(new AnimationClip { name = "walk" }, "walk");
		GameObject target = new GameObject("Placeholder");
		target.transform.position = new Vector3(4, 0, 4);
		target.AddComponent<Altar>().ID = 9;
		Animation old = target.AddComponent<Animation>();
		old.AddClip(new AnimationClip { name = "idle" }, "idle");
		old.AddClip(new AnimationClip { name = "run" }, "run");
		Child(target.transform, "OldChild", Vector3.zero);

		Utils.copyObjects(target, source);

		Assert.Equal("Orc", target.name);
		Assert.Equal(new Vector3(2, 2, 2), target.transform.localScale);
		Assert.Equal(new Vector3(1, 2, 1), target.GetComponent<BoxCollider>().size);
		Assert.Equal(3, target.GetComponent<Attacker>().dataID);
		Assert.Equal(7, target.GetComponent<Attacker>().amount);
		// The target's clips give way to the source's.
		Animation clips = target.GetComponent<Animation>();
		Assert.NotNull(clips["walk"]);
		Assert.Null(clips["idle"]);
		Assert.Null(clips["run"]);
		// Scripts the source lacks are kept.
		Assert.Equal(9, target.GetComponent<Altar>().ID);
		Assert.Equal(1, target.transform.childCount);
		Assert.Equal("Shadow", target.transform.GetChild(0).name);
		// The child keeps its place in the world: half a unit behind the doubled source.
		Assert.Equal(new Vector3(4, 0, 3), target.transform.GetChild(0).position);
		Assert.Equal(1, source.transform.childCount);
	}

	[Fact]
	public void TapsBubbleUpToTheAltar()
	{
		Fresh();
		Altar altar = new GameObject("Altar").AddComponent<Altar>();
		altar.ID = 4;
		GameObject stone = Child(altar.transform, "Stone", Vector3.zero);
		stone.AddComponent<Bubble>();
		GameObject glow = Child(stone.transform, "Glow", Vector3.zero);
		glow.AddComponent<Bubble>();
		List<int> heard = new List<int>();
		altar.tapped += id => heard.Add(id);

		glow.SendMessage("OnTap", new Vector3(1, 0, 1));

		Assert.Equal(new List<int> { 4 }, heard);
	}

	[Fact]
	public void SavingAProfileWritesTheUnitsState()
	{
		Fresh();
		Barrack barrack = new GameObject("Barrack").AddComponent<Barrack>();
		barrack.transform.position = new Vector3(3, 0, -2);
		barrack.instanceID = 12;
		new PBarrack(); // barracks[0]
		PBarrack own = new PBarrack { level = 2 };
		barrack.pData = own;

		own.OnSave();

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
		CityMeleeData swordman = Define<CityMeleeData>(61);
		swordman.data = Define<MeleeData>(9);
		swordman.data.prefab = new[] { sword1, sword2 };
		CityMeleeData crossbow = Define<CityMeleeData>(62);
		crossbow.data = Define<MeleeData>(10);
		crossbow.data.prefab = new[] { StandIn.Prefab("Crossbow1", null) };
		Barrack barrack = new GameObject("Barrack").AddComponent<Barrack>();
		PBarrack pb = new PBarrack { level = 1 };
		barrack.pData = pb;
		PUnitStack swords = new PUnitStack { id = 61, amount = 3 };
		pb.units.Add(swords);
		pb.units.Add(new PUnitStack { id = 62, amount = 2 });

		barrack.Repopulate();
		Assert.Equal(3, Named(barrack.transform, "Swordman2(Clone)"));
		Assert.Equal(2, Named(barrack.transform, "Crossbow1(Clone)"));

		// Dismissed units leave; a dismissed stack takes all of its figures along.
		swords.amount = 1;
		pb.units.RemoveAt(1);
		barrack.Repopulate();
		StandIn.Step();
		Assert.Equal(1, barrack.transform.childCount);

		// Once started, the barrack follows the units its queue pops.
		pb.queue.Add(new PUnitStack { id = 62, amount = 1 });
		pb.finishTimestamp = 1;
		pb.QueueScan();
		Assert.Equal(1, Named(barrack.transform, "Crossbow1(Clone)"));
	}

	static int Named(Transform parent, string name)
	{
		int n = 0;
		foreach (Transform t in parent) if (t.name == name) n++;
		return n;
	}
}
