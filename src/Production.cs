using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The city's economy: resources, building upgrades, barrack queues, mines, lab and mage tower
/// research and hero respawns. One instance lives beside Static; its tick, about once a second,
/// is the only thing that scans the buildings.
/// </summary>
public class Production : MonoBehaviour
{
	public static Production instance;

	/// <summary>
	/// Raised after every tick, once all buildings were scanned.
	/// </summary>
	public static event Action onTick;
	/// <summary>
	/// Raised for every unit that leaves a barrack's training queue.
	/// </summary>
	public static event Action<PBarrack, CityMeleeData> onUnitPop;

	const float tickTime = 1f;
	float sinceTick;

	static readonly DateTime clockStart = new DateTime(1970, 1, 1);

	/// <summary>
	/// Seconds of the local clock; every *Timestamp field and unlock stamp uses this unit.
	/// </summary>
	public static double currentTimestamp
	{
		get { return (DateTime.Now - clockStart).TotalSeconds; }
	}

	/// <summary>
	/// The castle's level, 0 while the profile has no castle.
	/// </summary>
	public static int castleLevel
	{
		get
		{
			PCastle castle = First<PCastle>();
			return castle != null ? castle.level : 0;
		}
	}

	/// <summary>
	/// Every barrack of the profile in registry order, which the save keeps; built ones have a
	/// level above 0.
	/// </summary>
	public static List<PBarrack> barracks
	{
		get { return PItem.GetAll<PBarrack>(); }
	}

	public static int availableBarracksAmount
	{
		get { return barracks.FindAll(delegate (PBarrack b) { return b.level > 0; }).Count; }
	}

	public static PMageTower mageTower
	{
		get { return First<PMageTower>(); }
	}

	public static PLab labs
	{
		get { return First<PLab>(); }
	}

	static T First<T>() where T : PItem
	{
		List<T> all = PItem.GetAll<T>();
		return all.Count > 0 ? all[0] : null;
	}

	/// <summary>
	/// An upgrade is queued and has not been applied by the tick yet.
	/// </summary>
	public static bool mageTowerIsBusy
	{
		get { return mageTower != null && mageTower.queuedUpgrade.Key != ID.None; }
	}

	public static bool labIsBusy
	{
		get { return labs != null && labs.queuedUpgrade.Key != ID.None; }
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance != this)
			return;
		instance = null;
		// The handlers belong to windows that go with it.
		onTick = null;
		onUnitPop = null;
	}

	void Update()
	{
		sinceTick += Time.deltaTime;
		if (sinceTick < tickTime)
			return;
		sinceTick -= tickTime;
		Tick();
	}

	void Tick()
	{
		foreach (PBuilding b in PItem.GetAll<PBuilding>())
		{
			b.UpgradeBuildingScan();
			if (b is PBarrack) (b as PBarrack).QueueScan();
			else if (b is PMine) (b as PMine).QueueScan();
			else if (b is PLab) (b as PLab).QueueScan();
			else if (b is PMageTower) (b as PMageTower).QueueScan();
			else if (b is PHeroCamp) (b as PHeroCamp).QueueScan();
		}
		if (onTick != null)
			onTick();
	}

	#region Resources
	public static void AddToPlayer(ResourceType type, int amount)
	{
		PPlayer.resources[type] = Have(type) + amount;
	}

	/// <summary>
	/// Index i holds ResourceType i+1.
	/// </summary>
	public static void AddToPlayer(int[] amounts)
	{
		for (int i = 0; i < amounts.Length; i++)
			if (amounts[i] != 0)
				AddToPlayer((ResourceType)(i + 1), amounts[i]);
	}

	public static void AddToPlayer(EnumDictionary amounts)
	{
		foreach (var pair in amounts)
			AddToPlayer((ResourceType)pair.Key, pair.Value);
	}

	public static int Have(ResourceType type)
	{
		int have;
		PPlayer.resources.TryGetValue(type, out have);
		return have;
	}

	static void Spend(EnumDictionary price, PopupGUI.EventHandler paid)
	{
		foreach (var pair in price)
			AddToPlayer((ResourceType)pair.Key, -pair.Value);
		paid();
	}

	/// <summary>
	/// Pays the price and calls paid. Missing resources are offered for gems (the resource-shortage
	/// popup); too few gems lead to the bank.
	/// </summary>
	public static void PayPrice(EnumDictionary price, PopupGUI.EventHandler paid)
	{
		int[] missing = new int[10];
		float gemPrice = 0;
		bool lacking = false;
		foreach (var pair in price)
		{
			ResourceType type = (ResourceType)pair.Key;
			int have = Have(type);
			if (have >= pair.Value)
				continue;
			lacking = true;
			missing[(int)type - 1] = pair.Value - have;
			gemPrice += GamePricing.resPrice(type, pair.Value - have);
		}
		if (!lacking)
		{
			Spend(price, paid);
			return;
		}
		if (price.ContainsKey(ResourceType.Gem))
		{
			PopupGUI.instance.ShowShopTransition();
			return;
		}
		int gems = Mathf.CeilToInt(gemPrice);
		PopupGUI.instance.ShowResourceShortage(gems, missing, delegate ()
		{
			// The gems buy the missing part; what the player holds pays the rest.
			if (!PayGems(gems))
				return;
			AddToPlayer(missing);
			Spend(price, paid);
		}, null);
	}
	#endregion

	#region Scans
	/// <summary>
	/// A finished upgrade raises the level; upgradeTimestamp 0 means no upgrade is running.
	/// </summary>
	public static void UpgradeBuildingScan(PBuilding building)
	{
		if (building.upgradeTimestamp > 0 && building.upgradeTimestamp <= currentTimestamp)
		{
			building.level++;
			building.upgradeTimestamp = 0;
		}
	}

	/// <summary>
	/// Pops every queued unit whose time has come; finishTimestamp is when the head of the queue
	/// is trained.
	/// </summary>
	public static void BarrackQueueScan(PBarrack barrack)
	{
		bool popped = false;
		// The barrack in the city repopulates itself on each pop.
		while (barrack.queue.Count > 0 && barrack.finishTimestamp <= currentTimestamp)
		{
			PUnitStack head = barrack.queue[0];
			CityMeleeData ut = Data.GetByID(head.id) as CityMeleeData;
			head.amount--;
			if (head.amount < 1)
				barrack.queue.RemoveAt(0);
			AddToStack(barrack.units, ut, 1);
			popped = true;
			if (barrack.queue.Count > 0)
				barrack.finishTimestamp += HireTime(barrack.queue[0]);
			if (onUnitPop != null)
				onUnitPop(barrack, ut);
		}
		if (popped)
			UpdateBarrackProgress(barrack);
	}

	/// <summary>
	/// Gathers one resource unit every gatherTime up to the capacity; while full the clock waits.
	/// </summary>
	public static void MineQueueScan(PMine mine)
	{
		double now = currentTimestamp;
		if (mine.finishTimestamp <= 0)
			mine.finishTimestamp = now + mine.gatherTime;
		while (mine.resourceAmount < mine.currentCapacity && mine.finishTimestamp <= now)
		{
			mine.resourceAmount++;
			mine.finishTimestamp += mine.gatherTime;
		}
		if (mine.resourceAmount >= mine.currentCapacity)
		{
			mine.resourceAmount = mine.currentCapacity;
			mine.finishTimestamp = now + mine.gatherTime;
		}
	}

	public static void QueueScan(PLab lab)
	{
		FinishUpgrade(ref lab.queuedUpgrade, lab.finishTimestamp);
	}

	public static void QueueScan(PMageTower tower)
	{
		FinishUpgrade(ref tower.queuedUpgrade, tower.finishTimestamp);
	}

	/// <summary>
	/// A lab or mage tower upgrade whose time has come sets the grade and frees the building.
	/// </summary>
	static void FinishUpgrade(ref KeyValuePair<ID, int> queued, double finishTimestamp)
	{
		if (queued.Key == ID.None || finishTimestamp > currentTimestamp)
			return;
		PPlayer.setLevel((int)queued.Key, queued.Value);
		queued = new KeyValuePair<ID, int>(ID.None, 0);
	}

	/// <summary>
	/// respawnTimestamp above 0 means the hero is away until then.
	/// </summary>
	public static void QueueScan(PHeroCamp camp)
	{
		if (camp.hero != null && camp.hero.respawnTimestamp > 0 && camp.hero.respawnTimestamp <= currentTimestamp)
			camp.hero.respawnTimestamp = 0;
	}
	#endregion

	#region Barracks
	public static int GetBarrackCapacity(PBarrack barrack)
	{
		return barrack.level > 0 ? (barrack.data as BarrackData).capacity[barrack.level - 1] : 0;
	}

	/// <summary>
	/// Hire room taken by the barrack's units and its queue.
	/// </summary>
	public static int GetBarrackUnitAmount(PBarrack barrack)
	{
		int room = 0;
		foreach (PUnitStack s in barrack.units)
			room += s.amount * HireRoom(s);
		foreach (PUnitStack s in barrack.queue)
			room += s.amount * HireRoom(s);
		return room;
	}

	/// <summary>
	/// Seconds until the whole queue is trained.
	/// </summary>
	public static float GetTotalTrainingTime(PBarrack barrack)
	{
		if (barrack.queue.Count == 0)
			return 0;
		// The head is part-trained; the rest take their full time.
		double total = barrack.finishTimestamp - currentTimestamp - HireTime(barrack.queue[0]);
		foreach (PUnitStack s in barrack.queue)
			total += s.amount * HireTime(s);
		return Mathf.Max(0, (float)total);
	}

	public static int GetTimeGemPrice(float time)
	{
		return Mathf.CeilToInt(GamePricing.speedUpPrice(time));
	}

	/// <summary>
	/// Keeps the queue's timer in step with it: an empty queue has none, a new head starts now.
	/// </summary>
	public static void UpdateBarrackProgress(PBarrack barrack)
	{
		if (barrack.queue.Count == 0)
			barrack.finishTimestamp = 0;
		else if (barrack.finishTimestamp <= 0)
			barrack.finishTimestamp = currentTimestamp + HireTime(barrack.queue[0]);
	}

	/// <summary>
	/// With gold for one unit it is paid and confirm(-1) queues the unit; otherwise the hire popup
	/// sells up to maxAmount trained units for gems and confirm gets the amount bought.
	/// </summary>
	public void PayForUnits(PopupGUI.RangeEventHandler confirm, PopupGUI.EventHandler cancel, int maxAmount, CityMeleeData ut, int newAmount)
	{
		int price = HirePrice(ut);
		if (Have(ResourceType.Gold) >= price)
		{
			AddToPlayer(ResourceType.Gold, -price);
			confirm(-1);
			return;
		}
		PopupGUI.instance.ShowUnitHireRange(ut, delegate (int amount)
		{
			if (PayGems(UnitGemPrice(ut, amount)))
				confirm(amount);
			else if (cancel != null)
				cancel();
		}, maxAmount, UnitGemPrice(ut, newAmount), newAmount, GUIBarrackWindow.instance.OrderUnitRefresh);
	}

	/// <summary>
	/// Gems for units bought trained at once: their gold and their training time.
	/// </summary>
	static int UnitGemPrice(CityMeleeData ut, int amount)
	{
		int gold = HirePrice(ut) * amount;
		return Mathf.CeilToInt(GamePricing.resPrice(ResourceType.Gold, gold) + GamePricing.speedUpPrice(ut.hireTime * amount));
	}

	static int HirePrice(CityMeleeData ut)
	{
		return ut.hirePrice[PPlayer.getLevel(ut.ID) - 1];
	}

	/// <summary>
	/// Queues one unit for training.
	/// </summary>
	public void OrderUnit(PBarrack barrack, CityMeleeData ut)
	{
		PUnitStack last = barrack.queue.Count > 0 ? barrack.queue[barrack.queue.Count - 1] : null;
		if (last != null && last.id == ut.ID)
			last.amount++;
		else
			barrack.queue.Add(NewStack(ut, 1));
		UpdateBarrackProgress(barrack);
	}

	/// <summary>
	/// Adds trained units without the queue.
	/// </summary>
	public void AddUnits(PBarrack barrack, CityMeleeData ut, int amount)
	{
		AddToStack(barrack.units, ut, amount);
		Repopulate(barrack);
	}

	/// <summary>
	/// Takes one queued unit of this kind out, the last one queued; the refund is the caller's.
	/// </summary>
	public void CancelUnit(PBarrack barrack, CityMeleeData ut)
	{
		int i = barrack.queue.FindLastIndex(delegate (PUnitStack s) { return s.id == ut.ID; });
		if (i < 0)
			return;
		barrack.queue[i].amount--;
		if (barrack.queue[i].amount < 1)
		{
			barrack.queue.RemoveAt(i);
			// The head in training was dropped, so the next one starts from scratch.
			if (i == 0)
				barrack.finishTimestamp = 0;
		}
		UpdateBarrackProgress(barrack);
	}

	/// <summary>
	/// Trains the whole queue of barracks[barrackIndex] at once (paid through Pay).
	/// </summary>
	public void CompleteAllQueues(int barrackIndex)
	{
		PBarrack barrack = barracks[barrackIndex];
		foreach (PUnitStack s in barrack.queue)
			AddToStack(barrack.units, Data.GetByID(s.id) as CityMeleeData, s.amount);
		barrack.queue.Clear();
		UpdateBarrackProgress(barrack);
		Repopulate(barrack);
	}

	static void AddToStack(List<PUnitStack> stacks, CityMeleeData ut, int amount)
	{
		PUnitStack stack = stacks.Find(delegate (PUnitStack s) { return s.id == ut.ID; });
		if (stack != null)
			stack.amount += amount;
		else
			stacks.Add(NewStack(ut, amount));
	}

	static PUnitStack NewStack(CityMeleeData ut, int amount)
	{
		PUnitStack stack = new PUnitStack();
		stack.id = ut.ID;
		stack.amount = amount;
		return stack;
	}

	static float HireTime(PUnitStack s)
	{
		return (Data.GetByID(s.id) as CityMeleeData).hireTime;
	}

	static int HireRoom(PUnitStack s)
	{
		return ((Data.GetByID(s.id) as CityMeleeData).data as MeleeData).hireRoom;
	}

	/// <summary>
	/// The barrack's figures in the city follow its units; pops do this through onUnitPop.
	/// </summary>
	static void Repopulate(PBarrack barrack)
	{
		Barrack b = barrack.unit as Barrack;
		if (b)
			b.Repopulate();
	}
	#endregion

	/// <summary>
	/// The time-shortage popup for the gem price of the time; its confirm pays and calls confirm.
	/// </summary>
	public void Pay(float time, PopupGUI.EventHandler confirm, PopupGUI.EventHandler cancel, bool prevProduction)
	{
		int gems = GetTimeGemPrice(time);
		PopupGUI.instance.ShowTimeShortage(gems, delegate ()
		{
			if (PayGems(gems))
				confirm();
			else if (cancel != null)
				cancel();
		}, cancel, prevProduction);
	}

	/// <summary>
	/// Takes the gems, or leads to the bank when there are too few.
	/// </summary>
	static bool PayGems(int gems)
	{
		if (Have(ResourceType.Gem) < gems)
		{
			PopupGUI.instance.ShowShopTransition();
			return false;
		}
		AddToPlayer(ResourceType.Gem, -gems);
		return true;
	}
}
