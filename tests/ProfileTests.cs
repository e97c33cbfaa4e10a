/*
 * xUnit tests that build a player profile through the PItem registry and the static PPlayer
 * fields, save it, reload it and check that every item, field and shared reference comes back. The
 * save runs both through Serializer's string path and through a GameDataSerializer byte path. Each
 * test first calls Fresh, and most then call Story to install a Static whose episode map feeds the
 * progress counts and prices. Other tests start a DataLoader from a Boot prefab to cover start,
 * pause, quit and clear. The rest check prices, upgrade availability, the Bag's slots, the
 * registries, EnumDictionary and Player's defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The profile (PItem types, both save models, DataLoader), prices, upgrade rules, the bag, the
/// registries and Player's defaults.
/// </summary>
public class ProfileTests : IDisposable
{
	/// <summary>
	/// The story's Static is a prefab asset, which a reset keeps; later tests must not find it.
	/// </summary>
	public void Dispose()
	{
		// xUnit disposes the class after every test, so clearing the static here stops one test's
		// Static from being seen by the next.
		Static.instance = null;
	}

	/// <summary>
	/// A fresh engine with its own PlayerPrefs folder, and empty game registries.
	/// </summary>
	static void Fresh()
	{
		Boot.UseFreshDataFolder();
		// Both registries are emptied after the engine reset, so each test starts with no
		// definitions (Item) and no profile items (PItem).
		StandIn.Reset();
		Item.RemoveAll();
		PItem.RemoveAll();
	}

	/// <summary>
	/// The boot scene's Static with a story map of the given episodes (path nodes per episode).
	/// </summary>
	static void Story(params int[] nodes)
	{
		// Each number becomes one episode with that many path-node transforms. For example,
		// Story(2, 3, 1) gives three episodes, and the new-player test then expects three
		// episodeProgress entries.
		GameObject root = StandIn.Prefab("Static", delegate (GameObject go)
		{
			Static st = go.AddComponent<Static>();
			st.story = go.AddComponent<GlobalMapManager>();
			foreach (int n in nodes)
			{
				GlobalMapManager.Episode ep = new GlobalMapManager.Episode();
				for (int i = 0; i < n; i++)
					ep.pathNodes.Add(new GameObject("node" + i).transform);
				st.story.episodes.Add(ep);
			}
		});
		// The instance is the prefab's own component, not a clone, and only Dispose clears it.
		Static.instance = root.GetComponent<Static>();
	}

	/// <summary>
	/// Starts a DataLoader as the boot scene holds it, with the given DefaultProfile.
	/// </summary>
	static GameObject StartLoader(string defaultProfile)
	{
		GameObject prefab = StandIn.Prefab("Boot", delegate (GameObject go)
		{
			go.AddComponent<DataLoader>().DefaultProfile = defaultProfile;
		});
		// Instantiating the prefab is what brings the DataLoader up. The clone is returned so a
		// test can later reach its DataLoader, as ClearProfile does.
		return (GameObject)Object.Instantiate(prefab);
	}

	/// <summary>
	/// A profile holding every PItem type, with shared stacks, a hero in its camp and crystals.
	/// </summary>
	static void MakeProfile()
	{
		// Items are not kept in locals here. Constructing one is enough for it to appear in the
		// PItem registry, as AssertProfile's GetAll lookups show. firstInit fills defaults that
		// the lines below then overwrite.
		new PPlayer();
		PPlayer.firstInit();
		PPlayer.resources[ResourceType.Gold] = 1234;
		PPlayer.episodeProgress[0] = 2;
		PPlayer.setLevel((int)ID.Swordman_Hire, 3);
		PPlayer.name = "Tester";
		PPlayer.tutorialComplete[TutorialLines.defTutor] = true;
		PPlayer.scenariosUnlock["ep0:1"] = 55.5;
		PExploreScenario scenario = new PExploreScenario();
		scenario.sceneName = "Explore1";
		scenario.playerPos = new Vector3(1, 2, 3);
		scenario.sceneStep = 0;
		scenario.roads.Add(AltarState.on);
		scenario.enemies.Add(true);
		PPlayer.savedScenarios["ep0:1"] = scenario;
		// Only slot 3 of the 22 is filled, so a round trip must keep both the length and the
		// nulls.
		PPlayer.pvpEnemies = new PvpInfo[22];
		PPlayer.pvpEnemies[3] = new PvpInfo { udid = "x", elo = -5, name = "Bob", avatar = 2 };
		PPlayer.bag.packCrystal(new PArt { id = (int)ID.Crystal_Health, level = 2, grade = 1 }, 4);

		// The 3 given here is what AssertProfile reads back as Production.castleLevel.
		PCastle castle = new PCastle(3);
		castle.id = (int)ID.Castle;
		castle.pos = new Vector3(4, 0, 4);
		PBarrack barrack = new PBarrack { id = (int)ID.HumanCamp, level = 2 };
		PUnitStack stack = new PUnitStack { id = (int)ID.Swordman_Hire, amount = 5 };
		barrack.units.Add(stack);
		// The same stack sits in both lists, so loading must keep it as one shared object rather
		// than two copies.
		barrack.queue.Add(stack);
		new PMine { id = (int)ID.Mine_Gold, level = 1, type = ResourceType.Gold, resourceAmount = 9 };
		new PStore { id = (int)ID.Store_Wood, level = 1, type = ResourceType.Wood };
		new PLab { id = (int)ID.Lab, level = 2, queuedUpgrade = new KeyValuePair<ID, int>(ID.Swordman_Hire, 4) };
		PHero hero = new PHero { id = (int)ID.Champion, level = 2, curExp = 50 };
		// The hero's crystal and the player's crystal are the two PArt items that AssertProfile
		// counts.
		hero.bag.packCrystal(new PArt { id = (int)ID.Crystal_Attack, level = 1 });
		new PHeroCamp { id = (int)ID.HeroCamp, level = 1, hero = hero };
		new PMageTower { id = (int)ID.MageTower, level = 3, availableSpells = new int[] { 20, -1, 21 } };
	}

	/// <summary>
	/// Forgets the live profile, as a new start would.
	/// </summary>
	static void ForgetProfile()
	{
		// Only the registry and these static fields are cleared, so the following AssertProfile
		// passes only if loading fills them again.
		PItem.RemoveAll();
		PPlayer.resources = null;
		PPlayer.bag = null;
		PPlayer.savedScenarios = null;
		PPlayer.pvpEnemies = null;
		PPlayer.name = null;
	}

	static void AssertProfile()
	{
		Assert.Single(PItem.GetAll<PPlayer>());
		Assert.Equal(3, Production.castleLevel);
		Assert.Equal(1234, PPlayer.resources[ResourceType.Gold]);
		Assert.Equal("Tester", PPlayer.name);
		Assert.Equal(3, PPlayer.getLevel((int)ID.Swordman_Hire));
		Assert.True(PPlayer.tutorialComplete[TutorialLines.defTutor]);
		Assert.Equal(55.5, PPlayer.scenariosUnlock["ep0:1"]);

		PExploreScenario scenario = PPlayer.savedScenarios["ep0:1"] as PExploreScenario;
		Assert.Equal(2f, scenario.playerPos.y);
		Assert.Equal(0, scenario.sceneStep);
		Assert.Equal(AltarState.on, scenario.roads[0]);
		Assert.Equal(22, PPlayer.pvpEnemies.Length);
		Assert.Null(PPlayer.pvpEnemies[0]);
		Assert.Equal("Bob", PPlayer.pvpEnemies[3].name);
		Assert.Equal(-5, PPlayer.pvpEnemies[3].elo);
		Assert.Equal((int)ID.Crystal_Health, PPlayer.bag.art[4].id);
		Assert.Equal(2, PPlayer.bag.art[4].level);
		// The registry holds the bag's crystals and the map's scenario once each, not their copies.
		Assert.Equal(2, PItem.GetAll<PArt>().Count);
		Assert.Contains(PPlayer.bag.art[4], PItem.GetAll<PArt>());
		Assert.Same(scenario, PItem.GetAll<PScenario>()[0]);
		Assert.Single(PItem.GetAll<PScenario>());

		PBarrack barrack = PItem.GetAll<PBarrack>()[0];
		// Same, not Equal: the queue must point at the very stack in units.
		Assert.Same(barrack.units[0], barrack.queue[0]);
		Assert.Contains(barrack.units[0], PItem.GetAll<PUnitStack>());
		Assert.Equal(5, barrack.units[0].amount);
		PHeroCamp camp = PItem.GetAll<PHeroCamp>()[0];
		Assert.Same(PItem.GetAll<PHero>()[0], camp.hero);
		Assert.Equal((int)ID.Crystal_Attack, camp.hero.bag.art[0].id);
		Assert.Equal(4f, PItem.GetAll<PCastle>()[0].pos.z);
		Assert.Equal(ID.Swordman_Hire, PItem.GetAll<PLab>()[0].queuedUpgrade.Key);
		Assert.Equal(new int[] { 20, -1, 21 }, PItem.GetAll<PMageTower>()[0].availableSpells);
		Assert.Equal(9, PItem.GetAll<PMine>()[0].resourceAmount);
		Assert.Equal(ResourceType.Wood, PItem.GetAll<PStore>()[0].type);
	}

	/// <summary>
	/// What SerializePlayer does, by the hand-written model.
	/// </summary>
	static byte[] WriteByGameDataSerializer()
	{
		Serializer container = new Serializer();
		container.PItems = PItem.GetAll();
		// OnSave runs on every item before writing, and OnLoad runs on every item after reading,
		// matching the string path.
		foreach (PItem t in container.PItems) t.OnSave();
		MemoryStream ms = new MemoryStream();
		new GameDataSerializer().Serialize(ms, container);
		return ms.ToArray();
	}

	/// <summary>
	/// What DeserializePlayer does, by the hand-written model.
	/// </summary>
	static void ReadByGameDataSerializer(byte[] data)
	{
		// The registry is emptied first, so AssertProfile's single-item checks see only what was
		// read.
		PItem.RemoveAll();
		Serializer loaded = (Serializer)new GameDataSerializer().Deserialize(new MemoryStream(data), null, typeof(Serializer));
		foreach (PItem t in loaded.PItems) t.OnLoad();
	}

	[Fact]
	public void ProfileRoundTripsByBothModels()
	{
		Fresh();
		Story(2, 2);
		// LoadDB fills the definition registry before any profile item is made.
		Serializer.LoadDB();

		MakeProfile();
		string saved = Serializer.SerializePlayer();
		ForgetProfile();
		Serializer.DeserializePlayer(saved);
		AssertProfile();

		ForgetProfile();
		MakeProfile();
		byte[] written = WriteByGameDataSerializer();
		ForgetProfile();
		ReadByGameDataSerializer(written);
		AssertProfile();

		// One model writes, the other reads.
		ForgetProfile();
		// The Base64 conversions let each model read what the other wrote, so the two must agree
		// on the layout of the bytes.
		Serializer.DeserializePlayer(Convert.ToBase64String(written));
		AssertProfile();
		ForgetProfile();
		ReadByGameDataSerializer(Convert.FromBase64String(saved));
		AssertProfile();
	}

	[Fact]
	public void StartWithEmptyProfileMakesANewPlayer()
	{
		Fresh();
		Story(2, 3, 1);

		// With no saved profile and an empty DefaultProfile, the loader makes a new player: 500
		// gems, no gold, one progress entry per episode (three here), eight tutorial flags, and
		// firstStart already cleared.
		StartLoader(string.Empty);

		Assert.IsType<CityMeleeData>(Data.GetByID((int)ID.Swordman_Hire));
		Assert.Single(PItem.GetAll<PPlayer>());
		Assert.Equal(500, PPlayer.resources[ResourceType.Gem]);
		Assert.Equal(0, PPlayer.resources[ResourceType.Gold]);
		Assert.Equal(3, PPlayer.episodeProgress.Count);
		Assert.Equal(8, PPlayer.tutorialComplete.Count);
		Assert.False(PPlayer.tutorialComplete[TutorialLines.usePortal]);
		Assert.False(PPlayer.firstStart);
	}

	[Fact]
	public void StartRestoresTheSavedProfile()
	{
		Fresh();
		Story(2, 2);
		Serializer.LoadDB();
		MakeProfile();
		// This hero is saved at level 0, and after the restart every hero is at level 1 or more.
		new PHero { id = (int)ID.Enchantress, level = 0 };
		DataLoader.SaveProfile();
		ForgetProfile();
		Item.RemoveAll();

		StartLoader(string.Empty);

		AssertProfile();
		Assert.Equal(2, PItem.GetAll<PHero>().Count);
		Assert.All(PItem.GetAll<PHero>(), h => Assert.True(h.level >= 1));
		Assert.IsType<HeroData>(Data.GetByID((int)ID.Enchantress));
	}

	[Fact]
	public void ProfileWithoutProgressIsResetToTheDefault()
	{
		Fresh();
		Story(2, 2);
		Serializer.LoadDB();
		MakeProfile();
		PPlayer.name = "Default";
		string defaultProfile = Serializer.SerializePlayer();
		ForgetProfile();
		MakeProfile();
		// Saved with no progress in episode 0, so the loader replaces it with the default profile
		// ("Default", progress 2).
		PPlayer.episodeProgress[0] = 0;
		DataLoader.SaveProfile();
		ForgetProfile();
		Item.RemoveAll();

		StartLoader(defaultProfile);

		Assert.Equal("Default", PPlayer.name);
		Assert.Equal(2, PPlayer.episodeProgress[0]);
		Assert.Single(PItem.GetAll<PPlayer>());
	}

	[Fact]
	public void PauseAndQuitSaveTheProfileAndClearEmptiesIt()
	{
		Fresh();
		Story(2);
		GameObject boot = StartLoader(string.Empty);

		PPlayer.resources[ResourceType.Gold] = 777;
		// Pausing writes the profile with 777 gold. Resuming leaves the stored string unchanged,
		// and quitting writes it again with 888.
		StandIn.Pause(true);
		string paused = PlayerPrefs.GetString("current");
		PPlayer.resources[ResourceType.Gold] = 888;
		StandIn.Pause(false);
		Assert.Equal(paused, PlayerPrefs.GetString("current"));
		StandIn.Quit();
		string quit = PlayerPrefs.GetString("current");

		Serializer.DeserializePlayer(paused);
		Assert.Equal(777, PPlayer.resources[ResourceType.Gold]);
		Serializer.DeserializePlayer(quit);
		Assert.Equal(888, PPlayer.resources[ResourceType.Gold]);

		// Clearing empties the PItem registry and stores an empty string under "current".
		boot.GetComponent<DataLoader>().ClearProfile();
		Assert.Empty(PItem.GetAll());
		Assert.Equal(string.Empty, PlayerPrefs.GetString("current"));
	}

	[Fact]
	public void Prices()
	{
		Fresh();
		Story(2, 2, 2);

		// Per-unit prices: a gem costs 1, a token 12 (24 for 2), and a shard 35 (70 for 2).
		// ResourceType.None, or an amount of 0, costs nothing.
		Assert.Equal(7f, GamePricing.resPrice(ResourceType.Gem, 7));
		Assert.Equal(24f, GamePricing.resPrice(ResourceType.Token, 2));
		Assert.Equal(70f, GamePricing.resPrice(ResourceType.Shard, 2));
		Assert.Equal(0f, GamePricing.resPrice(ResourceType.None, 100));
		Assert.Equal(0f, GamePricing.resPrice(ResourceType.Gold, 0));
		// Common resources are priced as amount to the power 0.9, divided by 24, 20, 16 or 12. For
		// 1000 gold that is about 501.19 / 24 ≈ 20.88, compared to two decimals.
		double bulk = Math.Pow(1000, 0.9);
		Assert.Equal(bulk / 24, GamePricing.resPrice(ResourceType.Gold, 1000), 2);
		Assert.Equal(bulk / 20, GamePricing.resPrice(ResourceType.Wood, 1000), 2);
		Assert.Equal(bulk / 16, GamePricing.resPrice(ResourceType.Stone, 1000), 2);
		Assert.Equal(bulk / 12, GamePricing.resPrice(ResourceType.Iron, 1000), 2);

		Assert.Equal(0f, GamePricing.speedUpPrice(0));
		// 750 is expected to cost 10 to the power 1.25, about 17.78.
		Assert.Equal(Math.Pow(10, 1.25), GamePricing.speedUpPrice(750), 2);

		PPlayer.episodeProgress = new Dictionary<int, int> { { 0, 1 }, { 1, 0 }, { 2, 0 } };
		// With three episodes of two nodes each, progress 1 in the first episode costs 50, and
		// progress 2 costs 125.
		Assert.Equal(50, GamePricing.randomUnlockPrice);
		PPlayer.episodeProgress[0] = 2;
		Assert.Equal(125, GamePricing.randomUnlockPrice);
	}

	[Fact]
	public void UpgradeAvailabilityFromTheDefinitions()
	{
		Fresh();
		Story(2, 2);
		Serializer.LoadDB();
		new PPlayer();
		PPlayer.firstInit();
		new PCastle(2);
		PLab lab = new PLab { level = 0 };
		PMageTower tower = new PMageTower { level = 1, availableSpells = new int[] { (int)ID.Magic_heal, (int)ID.Magic_fireball, -1 } };
		Player player = new GameObject("Player").AddComponent<Player>();

		// Swordsmen need lab level 1 for grade 2; the others are later or not unlocked yet.
		Assert.False(Player.canGradeUnits);
		// At lab level 1 swordsmen can be graded, but an upgrade queued in the lab blocks grading
		// again.
		lab.level = 1;
		Assert.True(Player.canGradeUnits);
		lab.queuedUpgrade = new KeyValuePair<ID, int>(ID.Swordman_Hire, 2);
		Assert.False(Player.canGradeUnits);

		// Heal needs tower level 2 for its second level; slots open at levels 1, 3 and 5.
		Assert.False(Player.canGradeSpells);
		Assert.Equal(1, Player.spellSlots);
		Assert.Equal(1, Player.availableSpellsCount);
		Assert.True(Player.SpellIsAvailable(Data.GetByID((int)ID.Magic_heal) as CitySpellData));
		Assert.False(Player.SpellIsAvailable(Data.GetByID((int)ID.Magic_fireball) as CitySpellData));
		// At tower level 3 a second slot opens, heal can be graded and fireball becomes usable.
		tower.level = 3;
		Assert.True(Player.canGradeSpells);
		Assert.Equal(2, Player.spellSlots);
		Assert.Equal(2, Player.availableSpellsCount);
		// Fireball is in the tower's list and ground is not.
		Assert.True(player.HasThisSpell((int)ID.Magic_fireball));
		Assert.False(player.HasThisSpell((int)ID.Magic_ground));
		Assert.True(Player.SpellIsAvailable(Data.GetByID((int)ID.Magic_fireball) as CitySpellData));

		// Castle level 2: two barracks, the hero camp first at 2, a third barrack at 4.
		CityBuildingData barrack = Data.GetByID((int)ID.HumanCamp) as CityBuildingData;
		Assert.Equal(2, barrack.amountAvailable);
		Assert.Equal(1, barrack.firstAvailableAt);
		Assert.Equal(4, barrack.moreAvailableAt(2));
		Assert.Equal(2, (Data.GetByID((int)ID.HeroCamp) as CityBuildingData).firstAvailableAt);
		// ArtLab cannot be built at castle level 2.
		Assert.Equal(0, (Data.GetByID((int)ID.ArtLab) as CityBuildingData).amountAvailable);
	}

	[Fact]
	public void BagHoldsFifteenCrystals()
	{
		Fresh();
		Bag bag = new Bag();
		Assert.Equal(0, bag.crystalCount);
		// A new bag always has artLimit slots, all empty.
		Assert.Equal(Bag.artLimit, bag.art.Length);

		PArt first = new PArt();
		PArt second = new PArt();
		Assert.True(bag.packCrystal(first, 3));
		Assert.Same(first, bag.art[3]);
		// A taken place falls back to the first free slot; a place past the bag is refused.
		Assert.True(bag.packCrystal(second, 3));
		Assert.Same(second, bag.art[0]);
		Assert.False(bag.packCrystal(new PArt(), Bag.artLimit));

		// Two crystals are already packed, so this loop fills the remaining slots, after which one
		// more is refused.
		for (int i = 2; i < Bag.artLimit; i++)
			Assert.True(bag.packCrystal(new PArt()));
		Assert.Equal(Bag.artLimit, bag.crystalCount);
		Assert.False(bag.packCrystal(new PArt()));

		// A bag of another size is compacted to 15 slots.
		Bag old = new Bag();
		old.art = new PArt[] { first, null, second };
		Assert.Equal(2, old.crystalCount);
		Assert.Equal(Bag.artLimit, old.art.Length);
		// The null gap is dropped, so second moves from index 2 to index 1.
		Assert.Same(second, old.art[1]);
	}

	[Fact]
	public void Registries()
	{
		Fresh();
		// With an empty registry the first new ID is 1. After LoadDB it is one past Crystal_Blood.
		Assert.Equal(1, Data.GetNewID());
		Serializer.LoadDB();
		Assert.Equal((int)ID.Crystal_Blood + 1, Data.GetNewID());
		Assert.IsType<HeroData>(Data.GetByID((int)ID.Enchantress));
		Assert.Null(Data.GetByID(999));
		Assert.Equal(8, Item.GetAll<StorageData>().Count);
		Assert.Equal(4, Item.GetAll(typeof(MineData)).Count);
		// GetAll hands back a separate list, so clearing it leaves the registry's four units in
		// place.
		List<CityMeleeData> units = Item.GetAll<CityMeleeData>();
		units.Clear();
		Assert.Equal(4, Item.GetAll<CityMeleeData>().Count);

		PUnit unit = new PUnit { id = (int)ID.Swordman_Hire };
		PHero hero = new PHero { id = (int)ID.Champion };
		// The count is 2 because the PHero is counted among the PUnit items. Removing the hero
		// leaves one.
		Assert.Equal(2, PItem.GetAll<PUnit>().Count);
		Assert.Equal((int)ID.Swordman_Hire, unit.data.getID());
		Assert.IsType<HeroData>(hero.data);
		hero.Remove();
		Assert.Single(PItem.GetAll<PUnit>());

		EnumDictionary prices = new EnumDictionary();
		prices[ResourceType.Gold] = 5;
		prices[ResourceType.Shard] = 2;
		// What the engine stores is the lists; the dictionary is rebuilt from them alone.
		prices.OnBeforeSerialize();
		prices.OnAfterDeserialize();
		Assert.Equal(2, prices.Count);
		Assert.Equal(5, prices[ResourceType.Gold]);
		int shards;
		Assert.True(prices.TryGetValue(ResourceType.Shard, out shards));
		Assert.Equal(2, shards);
		// Keys come back typed as ResourceType, not as a bare Enum.
		foreach (KeyValuePair<Enum, int> pair in prices)
			Assert.IsType<ResourceType>(pair.Key);
	}

	[Fact]
	public void PlayerDefaults()
	{
		Fresh();
		PPlayer.resources = new Dictionary<ResourceType, int>();
		PPlayer.resources[ResourceType.RatingPvP] = 40;

		Player player = new GameObject("Player").AddComponent<Player>();
		// A new Player has six zero resources, no spells (-1 in every slot), and four unit grades,
		// with Mage at 1.
		Assert.Equal(6, player.resources.Count);
		Assert.All(player.resources.Values, v => Assert.Equal(0, v));
		Assert.All(player.availableSpells, s => Assert.Equal(-1, s));
		Assert.Equal(1, player.unitGrades[ID.Mage]);
		Assert.Equal(4, player.unitGrades.Count);

		// After one engine step the missing RatingTD key has been added as 0, while the existing
		// RatingPvP of 40 is kept.
		StandIn.Step();
		Assert.Equal(0, PPlayer.resources[ResourceType.RatingTD]);
		Assert.Equal(40, PPlayer.resources[ResourceType.RatingPvP]);
	}
}
