using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Boot;

/// <summary>
/// The city's economy through Production's own tick and its callers, and the crystal altar.
/// Production stamps use the local clock, so a test lets time pass by moving a stamp back by that
/// much before the next tick.
/// </summary>
public class EconomyTests
{
	/// <summary>
	/// The started game (Production, GUI and popups from the boot scene) with these resources.
	/// </summary>
	static void Started(int gold = 0, int gems = 0)
	{
		Boot.Start();
		PPlayer.resources[ResourceType.Gold] = gold;
		PPlayer.resources[ResourceType.Gem] = gems;
	}

	/// <summary>
	/// Lets the popup's tweens end (its buttons work only when it stands still).
	/// </summary>
	static void Settle()
	{
		StandIn.Run(0.3f);
	}

	/// <summary>
	/// Runs a little over one tick.
	/// </summary>
	static void Tick()
	{
		StandIn.Run(1.1f);
	}

	static PBarrack OpenBarrack()
	{
		Barrack b = new GameObject("Barrack").AddComponent<Barrack>();
		b.pData = new PBarrack { id = (int)ID.HumanCamp, level = 1 };
		GUIManager.instance.SelectBuilding(b, false);
		return b.pData;
	}

	static GUIArtshopWindow OpenArtshop()
	{
		CityBuilding altar = new GameObject("Altar").AddComponent<CityBuilding>();
		altar.pData = new PBuilding { id = BuildingId.ARTSHOP, level = 1 };
		GUIManager.instance.SelectBuilding(altar, false);
		return GUIArtshopWindow.instance;
	}

	// The tick is raised about once a second, after the scans.
	[Fact]
	public void TickIsRaisedAboutOnceASecond()
	{
		Started();
		int ticks = 0;
		Production.onTick += delegate () { ticks++; };
		StandIn.Run(5.5f);
		Assert.Equal(5, ticks);
	}

	// The training queue pops over time, each unit after its hire time.
	[Fact]
	public void TrainingQueuePopsUnitsAsTheirTimeComes()
	{
		Started();
		PBarrack barrack = new PBarrack { id = (int)ID.HumanCamp, level = 1 };
		CityMeleeData sword = Unit(ID.Swordman_Hire), crossbow = Unit(ID.Crossbow_Hire);
		List<int> popped = new List<int>();
		Production.onUnitPop += delegate (PBarrack b, CityMeleeData ut) { if (b == barrack) popped.Add(ut.ID); };

		Production.instance.OrderUnit(barrack, sword);
		Production.instance.OrderUnit(barrack, sword);
		Production.instance.OrderUnit(barrack, crossbow);
		Assert.Equal(2, barrack.queue.Count);
		Assert.Equal(10 + 10 + 15, Production.GetTotalTrainingTime(barrack), 0);
		Assert.Equal(2 * (sword.data as MeleeData).hireRoom + (crossbow.data as MeleeData).hireRoom, Production.GetBarrackUnitAmount(barrack));

		Tick();
		Assert.Empty(popped);

		// The first swordman's 10 s pass.
		barrack.finishTimestamp -= 10;
		Tick();
		Assert.Equal(new List<int> { sword.ID }, popped);
		Assert.Equal(1, Amount(barrack.units, ID.Swordman_Hire));
		// The second swordman's 10 s (less the wall time the ticks took) and the crossbowman's 15 s.
		Assert.InRange(Production.GetTotalTrainingTime(barrack), 22, 25);

		// Long enough for the rest: both pop in one tick, in queue order.
		barrack.finishTimestamp -= 60;
		Tick();
		Assert.Equal(new List<int> { sword.ID, sword.ID, crossbow.ID }, popped);
		Assert.Equal(1, Amount(barrack.units, ID.Crossbow_Hire));
		Assert.Empty(barrack.queue);
		Assert.Equal(0, barrack.finishTimestamp);
	}

	// A building whose stamp has passed gains its level at the next tick; the castle's level is
	// what PPlayer reads.
	[Fact]
	public void FinishedUpgradeRaisesTheLevelAtTheTick()
	{
		Started();
		// The starting city's castle and barrack, both at level 1.
		PCastle castle = PItem.GetAll<PCastle>()[0];
		castle.upgradeTimestamp = Production.currentTimestamp + 60;
		PBarrack barrack = Production.barracks[0];
		barrack.upgradeTimestamp = Production.currentTimestamp + 600;

		Tick();
		Assert.Equal(1, PPlayer.castleLevel);

		castle.upgradeTimestamp -= 60;
		Tick();
		Assert.Equal(2, PPlayer.castleLevel);
		Assert.Equal(0, castle.upgradeTimestamp);
		Assert.Equal(20, Production.GetBarrackCapacity(barrack));

		barrack.upgradeTimestamp -= 600;
		Tick();
		Assert.Equal(30, Production.GetBarrackCapacity(barrack));
	}

	// A mine gathers one unit per gatherTime (120 gold an hour at level 1: 30 s) up to its capacity.
	[Fact]
	public void MineFillsOverTimeUpToItsCapacity()
	{
		Started();
		PMine mine = new PMine { id = (int)ID.Mine_Gold, level = 1, type = ResourceType.Gold };

		Tick();
		Assert.Equal(0, mine.resourceAmount);

		mine.finishTimestamp -= 3 * 30;
		Tick();
		Assert.Equal(3, mine.resourceAmount);

		mine.finishTimestamp -= 24 * 3600;
		Tick();
		Assert.Equal(100, mine.resourceAmount);

		// Once emptied the gathering starts again from a full wait.
		mine.resourceAmount = 0;
		Tick();
		Assert.Equal(0, mine.resourceAmount);
	}

	// A queued lab or mage tower upgrade keeps them busy until the tick applies it.
	[Fact]
	public void LabAndMageTowerUpgradesApplyAtTheTick()
	{
		Started();
		PLab lab = Production.labs;
		lab.level = 2;
		PMageTower tower = new PMageTower { id = (int)ID.MageTower, level = 2 };
		lab.queuedUpgrade = new KeyValuePair<ID, int>(ID.Swordman_Hire, 2);
		lab.finishTimestamp = Production.currentTimestamp + 100;
		tower.queuedUpgrade = new KeyValuePair<ID, int>(ID.Magic_heal, 2);
		tower.finishTimestamp = Production.currentTimestamp + 100;
		Assert.True(Production.labIsBusy);
		Assert.True(Production.mageTowerIsBusy);

		Tick();
		Assert.Equal(1, PPlayer.getLevel((int)ID.Swordman_Hire));

		lab.finishTimestamp -= 100;
		tower.finishTimestamp -= 100;
		Tick();
		Assert.Equal(2, PPlayer.getLevel((int)ID.Swordman_Hire));
		Assert.Equal(2, PPlayer.getLevel((int)ID.Magic_heal));
		Assert.Equal(ID.None, lab.queuedUpgrade.Key);
		Assert.False(Production.labIsBusy);
		Assert.False(Production.mageTowerIsBusy);
	}

	// A hero away from his camp comes back when his respawn stamp passes.
	[Fact]
	public void HeroComesBackWhenRespawnPasses()
	{
		Started();
		PHero hero = new PHero { id = (int)ID.Champion, level = 1 };
		new PHeroCamp { id = (int)ID.HeroCamp, level = 1, hero = hero };
		hero.respawnTimestamp = Production.currentTimestamp + 50;

		Tick();
		Assert.True(hero.respawnTimestamp > 0);

		hero.respawnTimestamp -= 50;
		Tick();
		Assert.Equal(0, hero.respawnTimestamp);
	}

	// Gold pays the unit's price at the player's grade and queues it; a cancel refunds it,
	// takes the last one queued of that kind and keeps the head training, unless it is the head.
	[Fact]
	public void BarrackBuysForGoldAndRefunds()
	{
		Started(gold: 35);
		PPlayer.setLevel((int)ID.Swordman_Hire, 2);
		CityMeleeData sword = Unit(ID.Swordman_Hire);
		PBarrack barrack = OpenBarrack();
		GUIBarrackWindow window = GUIBarrackWindow.instance;

		window.OrderUnit(sword);
		window.OrderUnit(sword);
		Assert.Equal(5, PPlayer.resources[ResourceType.Gold]);
		double head = barrack.finishTimestamp;

		window.CancelUnit(sword);
		Assert.Equal(20, PPlayer.resources[ResourceType.Gold]);
		Assert.Equal(1, Amount(barrack.queue, ID.Swordman_Hire));
		Assert.Equal(head, barrack.finishTimestamp);

		window.CancelUnit(sword);
		Assert.Equal(35, PPlayer.resources[ResourceType.Gold]);
		Assert.Empty(barrack.queue);
		Assert.Equal(0, barrack.finishTimestamp);
	}

	// Without gold the hire popup sells trained units at once for the gems of their gold and
	// training time; +/- re-prices it.
	[Fact]
	public void BarrackSellsUnitsForGemsAndRepricesTheAmount()
	{
		Started(gold: 5, gems: 10);
		PBarrack barrack = OpenBarrack();
		PopupGUI popup = PopupGUI.instance;

		GUIBarrackWindow.instance.OrderUnit(Unit(ID.Swordman_Hire));
		Assert.Equal("Hire {re}1", Text(popup, "unitRangeButtonLabel"));
		Settle();
		popup.UnitRangePlus();
		popup.UnitRangePlus();
		// 30 gold (about 0.89 gems) and 30 s (about 0.32 gems).
		Assert.Equal("Hire {re}2", Text(popup, "unitRangeButtonLabel"));
		popup.UnitRangeConfirm();

		Assert.Equal(8, PPlayer.resources[ResourceType.Gem]);
		Assert.Equal(5, PPlayer.resources[ResourceType.Gold]);
		Assert.Equal(3, Amount(barrack.units, ID.Swordman_Hire));
		Assert.Empty(barrack.queue);
	}

	// Too few gems for the hire popup's price lead to the bank, and nothing is bought.
	[Fact]
	public void BarrackWithTooFewGemsLeadsToTheBank()
	{
		Started();
		PBarrack barrack = OpenBarrack();
		PopupGUI popup = PopupGUI.instance;

		GUIBarrackWindow.instance.OrderUnit(Unit(ID.Ironclad_Hire));
		Settle();
		popup.UnitRangeConfirm();
		Settle();
		Assert.Equal("Not enough gems", Text(popup, "resourceShortageTitleLabel"));
		Assert.Empty(barrack.units);
		Assert.Equal(0, PPlayer.resources[ResourceType.Gem]);
	}

	// Finishing the queue costs the gems of its remaining time; the price follows the tick.
	[Fact]
	public void BarrackQueueFinishesForGems()
	{
		Started(gold: 1000, gems: 100);
		PBarrack barrack = OpenBarrack();
		GUIBarrackWindow window = GUIBarrackWindow.instance;
		for (int i = 0; i < 10; i++)
			window.OrderUnit(Unit(ID.Swordman_Hire));

		// (100 s / 75) ^ 1.25 is about 1.43.
		window.CompleteQueue();
		PopupGUI popup = PopupGUI.instance;
		Assert.Equal("Finish {re}2", Text(popup, "buyButtonLabel"));

		// 70 s go by: the head and two more pop, the popup now asks the price of 70 s.
		barrack.finishTimestamp -= 30;
		Tick();
		Assert.Equal(3, Amount(barrack.units, ID.Swordman_Hire));
		Assert.Equal("Finish {re}1", Text(popup, "buyButtonLabel"));

		Settle();
		popup.Confirm();
		Assert.Equal(99, PPlayer.resources[ResourceType.Gem]);
		Assert.Equal(10, Amount(barrack.units, ID.Swordman_Hire));
		Assert.Empty(barrack.queue);
		Assert.Equal(0, barrack.finishTimestamp);
	}

	// Lost islands pay a daily bonus at 04:00: the first look only sets the stamp, a passed
	// stamp pays essence, tokens (as gems) and shards, then moves to the next 04:00.
	[Fact]
	public void LandBonusIsPaidOncePerDay()
	{
		Started();
		PPlayer.pvpEnemies = new PvpInfo[22];
		PPlayer.pvpEnemies[2] = new PvpInfo { udid = "a", elo = 100 };
		PPlayer.pvpEnemies[4] = new PvpInfo { udid = "b", elo = -1 };
		PPlayer.pvpEnemies[9] = new PvpInfo { udid = "c", elo = -1 };
		PPlayer.pvpEnemies[20] = new PvpInfo { udid = "d", elo = -1 };
		new PBuilding { id = (int)ID.Headquarters, level = 1, pos = new Vector3(4, 0, 4) };

		Assert.False(Player.pvpBonusReady);
		double next = PPlayer.scenariosUnlock[Player.landBonusStamp];
		Assert.Equal(4, DateTime.Now.AddSeconds(next - Production.currentTimestamp + 0.5).Hour);

		PPlayer.scenariosUnlock[Player.landBonusStamp] = Production.currentTimestamp - 1;
		Assert.True(Player.pvpBonusReady);
		Player.collectPVPBonus();
		// Essence 27 + 84 + 271, tokens 2, 4, 7, shards of slot 20.
		Assert.Equal(382, PPlayer.resources[ResourceType.Essence]);
		Assert.Equal(7, PPlayer.resources[ResourceType.Token]);
		Assert.Equal(2, PPlayer.resources[ResourceType.Shard]);
		Assert.False(Player.pvpBonusReady);

		Player.collectPVPBonus();
		Assert.Equal(382, PPlayer.resources[ResourceType.Essence]);
	}

	static int LitPillarNodes(GUIArtshopWindow window)
	{
		return Field<List<AltarPillarNode>>(window, "pillarNodes").FindAll(delegate (AltarPillarNode n)
		{
			return Field<UI2DSprite>(n, "sprite").sprite2D == Field<Sprite>(n, "onSprite");
		}).Count;
	}

	// A normal craft pays 1000 gold and may fail; a failure charges the altar, which raises
	// the chance, lights more pillar nodes and is kept over a restart.
	[Fact]
	public void CraftThatFailsChargesTheAltar()
	{
		Started(gold: 40000);
		GUIArtshopWindow window = OpenArtshop();
		Assert.Equal(0, LitPillarNodes(window));

		for (int i = 0; i < 40 && CrystalCraft.energyLevel == 0; i++)
		{
			int gold = PPlayer.resources[ResourceType.Gold];
			window.Craft();
			Assert.Equal(gold - 1000, PPlayer.resources[ResourceType.Gold]);
			// A success: the crystal is destroyed to free the altar's slot.
			if (PPlayer.tbag.art[0] != null)
				window.Destroy();
		}

		Assert.Equal(1, CrystalCraft.energyLevel);
		Assert.Null(PPlayer.tbag.art[0]);
		Assert.Equal(3, CrystalCraft.eLimit);
		Assert.Equal("Success 60%", Text(window, "craftProbabilityLabel"));
		Assert.Equal(2, LitPillarNodes(window));

		StandIn.Reset();
		Assert.Equal(1, CrystalCraft.energyLevel);
	}

	// A premium craft never fails and empties the energy; while the slot is taken no craft is made
	// or paid.
	[Fact]
	public void CraftThatSucceedsFillsTheAltarSlot()
	{
		Started(gems: 120);
		PlayerPrefs.SetInt("CrystalEnergy", 2);
		GUIArtshopWindow window = OpenArtshop();

		window.PremiumCraft();
		PArt crystal = PPlayer.tbag.art[0];
		Assert.Equal(0, crystal.level);
		Assert.Contains(crystal, PItem.GetAll<PArt>());
		Assert.Equal(0, CrystalCraft.energyLevel);
		Assert.Equal("Success 50%", Text(window, "craftProbabilityLabel"));

		window.PremiumCraft();
		Assert.Equal(70, PPlayer.resources[ResourceType.Gem]);
		Assert.Same(crystal, PPlayer.tbag.art[0]);
		Assert.Contains(Field<UILabel[]>(TextGUI.instance, "labels"), delegate (UILabel l) { return l.gameObject.activeSelf && l.text == "The crystal bag is full"; });
	}

	// A fully charged altar also asks a shard of a normal craft.
	[Fact]
	public void ChargedAltarCraftTakesAShard()
	{
		Started(gold: 1000);
		PPlayer.resources[ResourceType.Shard] = 1;
		PlayerPrefs.SetInt("CrystalEnergy", 4);
		GUIArtshopWindow window = OpenArtshop();
		Assert.Equal("1", Field<UILabel[]>(window, "craftResourcesLabels")[9].text);
		Assert.Equal("Success 90%", Text(window, "craftProbabilityLabel"));

		window.Craft();
		Assert.Equal(0, PPlayer.resources[ResourceType.Gold]);
		Assert.Equal(0, PPlayer.resources[ResourceType.Shard]);
		Assert.Equal(PPlayer.tbag.art[0] != null ? 0 : 4, CrystalCraft.energyLevel);
	}

	// Destroying a crystal gives essence for its rarity and half of what its upgrades took.
	[Fact]
	public void DestroyGivesTheCrystalsRemains()
	{
		Started();
		GUIArtshopWindow window = OpenArtshop();
		// Thorns is of rarity 1: 10 * 2, plus half of 40 and of 80 for levels 1 and 2.
		PArt crystal = new PArt { id = (int)ID.Crystal_Thorns, level = 2 };
		PPlayer.tbag.art[0] = crystal;

		window.Destroy();
		Assert.Equal(80, PPlayer.resources[ResourceType.Essence]);
		Assert.Null(PPlayer.tbag.art[0]);
		Assert.DoesNotContain(crystal, PItem.GetAll<PArt>());
	}

	// Grading a crystal pays essence and raises its level; missing essence is offered for gems,
	// the last level has no price.
	[Fact]
	public void GradeRaisesTheCrystalForEssence()
	{
		Started(gems: 5);
		PArt crystal = new PArt { id = (int)ID.Crystal_Thorns, level = 0 };
		PPlayer.bag.packCrystal(crystal, 0);
		PPlayer.resources[ResourceType.Essence] = 30;
		GUIArtshopWindow window = OpenArtshop();
		PopupGUI popup = PopupGUI.instance;
		ArtData thorns = Data.GetByID(crystal.id) as ArtData;
		Assert.Equal(5, CrystalCraft.currentValue(thorns, crystal));
		Assert.Equal(10, CrystalCraft.upgradedValue(thorns, crystal));

		// 40 essence for level 1; 10 are missing and cost a gem.
		window.ArtifactInfo((InventorySlot)Field<GUIItemList>(window, "inventorySlotList")[0]);
		Assert.Equal("Upgrade {es}40", Text(popup, "upgradeButtonLabel"));
		Settle();
		popup.Confirm();
		Assert.Equal("Buy {re}1", Text(popup, "buyButtonLabel"));
		Settle();
		popup.Confirm();
		Assert.Equal(1, crystal.level);
		Assert.Equal(0, PPlayer.resources[ResourceType.Essence]);
		Assert.Equal(4, PPlayer.resources[ResourceType.Gem]);

		crystal.level = 4;
		Assert.Null(CrystalCraft.getUpgradePrice(crystal));
		Assert.Equal(25, CrystalCraft.upgradedValue(thorns, crystal));
	}
}
