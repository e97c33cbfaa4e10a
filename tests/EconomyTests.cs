using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The city's economy through Production's own tick and its callers, and the crystal altar
/// (J9 unlock stamp, J10 joins, J12, J15, J17). Production stamps use the local clock, so a test
/// lets time pass by moving a stamp back by that much before the next tick.
/// </summary>
public class EconomyTests
{
	/// <summary>
	/// A fresh engine with its own PlayerPrefs, the definitions, an empty profile and Production
	/// as the boot scene holds it.
	/// </summary>
	static void Fresh()
	{
		string dir = Path.Combine(Path.GetTempPath(), "economy-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
		StandIn.Reset();
		Item.RemoveAll();
		PItem.RemoveAll();
		Serializer.LoadDB();

		new PPlayer();
		PPlayer.resources = new Dictionary<ResourceType, int>();
		foreach (ResourceType t in Enum.GetValues(typeof(ResourceType)))
			if (t != ResourceType.None)
				PPlayer.resources[t] = 0;
		PPlayer.unitGrades = new Dictionary<int, int>();
		PPlayer.episodeProgress = new Dictionary<int, int> { { 0, 3 }, { 1, 0 } };
		PPlayer.scenariosUnlock = new Dictionary<string, double>();
		PPlayer.tutorialComplete = new Dictionary<TutorialLines, bool>();
		PPlayer.savedScenarios = new Dictionary<string, PScenario>();
		PPlayer.pvpEnemies = null;
		PPlayer.bag = new Bag();
		PPlayer.tbag = new Bag();

		new GameObject("Production").AddComponent<Production>();
	}

	static CityMeleeData Unit(ID id)
	{
		return Data.GetByID((int)id) as CityMeleeData;
	}

	static int Amount(List<PUnitStack> stacks, ID id)
	{
		PUnitStack s = stacks.Find(delegate (PUnitStack u) { return u.id == (int)id; });
		return s != null ? s.amount : 0;
	}

	/// <summary>
	/// Runs a little over one tick.
	/// </summary>
	static void Tick()
	{
		StandIn.Run(1.1f);
	}

	// J15: the training queue pops over time, each unit after its hire time.
	[Fact]
	public void TrainingQueuePopsUnitsAsTheirTimeComes()
	{
		Fresh();
		PBarrack barrack = new PBarrack { id = (int)ID.HumanCamp, level = 1 };
		CityMeleeData sword = Unit(ID.Swordman_Hire), crossbow = Unit(ID.Crossbow_Hire);
		List<int> popped = new List<int>();
		Production.onUnitPop += delegate (PBarrack b, CityMeleeData ut) { if (b == barrack) popped.Add(ut.ID); };

		Production.instance.OrderUnit(barrack, sword);
		Production.instance.OrderUnit(barrack, sword);
		Production.instance.OrderUnit(barrack, crossbow);
		Assert.Equal(2, barrack.queue.Count);
		Assert.Equal(2, barrack.queue[0].amount);
		Assert.Equal(10 + 10 + 15, Production.GetTotalTrainingTime(barrack), 0);
		Assert.Equal(2 * 2 * (sword.data as MeleeData).hireRoom + (crossbow.data as MeleeData).hireRoom, Production.GetBarrackUnitAmount(barrack));

		Tick();
		Assert.Empty(popped);

		// The first swordman's 10 s pass.
		barrack.finishTimestamp -= 10;
		Tick();
		Assert.Equal(new List<int> { sword.ID }, popped);
		Assert.Equal(1, Amount(barrack.units, ID.Swordman_Hire));
		Assert.Equal(1, Amount(barrack.queue, ID.Swordman_Hire));
		Assert.Equal(10 + 15, Production.GetTotalTrainingTime(barrack), 0);

		// Long enough for the rest: both pop in one tick, in queue order.
		barrack.finishTimestamp -= 60;
		Tick();
		Assert.Equal(new List<int> { sword.ID, sword.ID, crossbow.ID }, popped);
		Assert.Equal(2, Amount(barrack.units, ID.Swordman_Hire));
		Assert.Equal(1, Amount(barrack.units, ID.Crossbow_Hire));
		Assert.Empty(barrack.queue);
		Assert.Equal(0, Production.GetTotalTrainingTime(barrack));
	}

	// Upgrades: a building whose stamp has passed gains its level at the next tick; the castle's
	// level is what PPlayer and the copy rules read.
	[Fact]
	public void FinishedUpgradeRaisesTheLevelAtTheTick()
	{
		Fresh();
		PCastle castle = new PCastle(1) { id = (int)ID.Castle };
		castle.upgradeTimestamp = Production.currentTimestamp + 60;
		PBarrack barrack = new PBarrack { id = (int)ID.HumanCamp, level = 1 };
		barrack.upgradeTimestamp = Production.currentTimestamp + 600;
		BarrackData barrackData = barrack.data as BarrackData;
		Assert.Equal(1, barrackData.amountAvailable);

		Tick();
		Assert.Equal(1, PPlayer.castleLevel);

		castle.upgradeTimestamp -= 60;
		Tick();
		Assert.Equal(2, castle.level);
		Assert.Equal(0, castle.upgradeTimestamp);
		Assert.Equal(2, PPlayer.castleLevel);
		Assert.Equal(2, barrackData.amountAvailable);
		Assert.Equal(1, barrack.level);
		Assert.Equal(20, Production.GetBarrackCapacity(barrack));

		barrack.upgradeTimestamp -= 600;
		Tick();
		Assert.Equal(30, Production.GetBarrackCapacity(barrack));
	}

	// A mine gathers one unit per gatherTime (120 gold an hour at level 1: 30 s) up to its capacity.
	[Fact]
	public void MineFillsOverTimeUpToItsCapacity()
	{
		Fresh();
		PMine mine = new PMine { id = (int)ID.Mine_Gold, level = 1, type = ResourceType.Gold };
		Assert.Equal(30f, mine.gatherTime);

		Tick();
		Assert.Equal(0, mine.resourceAmount);

		mine.finishTimestamp -= 3 * 30;
		Tick();
		Assert.Equal(3, mine.resourceAmount);

		mine.finishTimestamp -= 24 * 3600;
		Tick();
		Assert.Equal(100, mine.resourceAmount);

		// Taking the gold starts the gathering again from a full wait.
		Production.AddToPlayer(mine.type, mine.resourceAmount);
		mine.resourceAmount = 0;
		Tick();
		Assert.Equal(0, mine.resourceAmount);
		Assert.Equal(100, PPlayer.resources[ResourceType.Gold]);
	}

	// J10: a queued lab or mage tower upgrade keeps them busy until the tick applies it.
	[Fact]
	public void LabAndMageTowerUpgradesApplyAtTheTick()
	{
		Fresh();
		PLab lab = new PLab { id = (int)ID.Lab, level = 2 };
		PMageTower tower = new PMageTower { id = (int)ID.MageTower, level = 2 };
		Assert.True(Player.canGradeUnits);
		Assert.True(Player.canGradeSpells);

		lab.queuedUpgrade = new KeyValuePair<ID, int>(ID.Swordman_Hire, 2);
		lab.finishTimestamp = Production.currentTimestamp + 100;
		tower.queuedUpgrade = new KeyValuePair<ID, int>(ID.Magic_heal, 2);
		tower.finishTimestamp = Production.currentTimestamp + 100;
		Assert.True(Production.labIsBusy);
		Assert.False(Player.canGradeUnits);
		Assert.False(Player.canGradeSpells);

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
		Assert.True(Player.canGradeUnits);
	}

	// A hero away from his camp comes back when his respawn stamp passes.
	[Fact]
	public void HeroComesBackWhenRespawnPasses()
	{
		Fresh();
		PHero hero = new PHero { id = (int)ID.Champion, level = 1 };
		new PHeroCamp { id = (int)ID.HeroCamp, level = 1, hero = hero };
		hero.respawnTimestamp = Production.currentTimestamp + 50;

		Tick();
		Assert.True(hero.respawnTimestamp > 0);

		hero.respawnTimestamp -= 50;
		Tick();
		Assert.Equal(0, hero.respawnTimestamp);
	}

	// The tick is raised about once a second, after the scans.
	[Fact]
	public void TickIsRaisedAboutOnceASecond()
	{
		Fresh();
		int ticks = 0;
		Production.onTick += delegate () { ticks++; };
		StandIn.Run(5.5f);
		Assert.Equal(5, ticks);
	}
}
