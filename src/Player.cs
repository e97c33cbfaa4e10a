/*
 * Keeps the player's campaign and PvP state and the rules read from it. Awake seeds default
 * resources, spell slots and unit grades, and the static helpers answer progress, tutorial and
 * upgrade questions from PPlayer's dictionaries and from Production's lab and mage tower. The PvP
 * part manages the 22 enemy slots in PPlayer.pvpEnemies: it frees slots whose enemy has negative
 * elo on a six-hour timer, requests new enemies through DataTransfer, and links slots by arrows
 * allowed only along the island connections that initArrows loads. The land bonus pays resources
 * for negative-elo slots once per day at 4:00. Timers live in PPlayer.scenariosUnlock under the
 * stamp keys.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;


public class Player : MonoBehaviour
{
	/// <summary>
	/// Episode and level pair that unlockEpisode turns into a scenario ID; a negative y gets the
	/// shorter wait.
	/// </summary>
	[System.NonSerialized]
	public Vector2 unlockWait;
	public string lastExploreScene = "NewCity";
	/// <summary>
	/// Index into the current scenario's enemies list; -1 means no battle, and ApplyVictory then
	/// does nothing.
	/// </summary>
	public int lastBattleID = -1;

	public Dictionary<ResourceType, int> resources = new Dictionary<ResourceType, int>();

	public PLab labs;
	public PMageTower mageTowers;
	public PCastle castles;
	public Dictionary<ID, int> unitGrades = new Dictionary<ID, int>();
	public SpellDataOLD spellTypes;
	/// <summary>
	/// -1 marks an empty spell slot.
	/// </summary>
	public int[] availableSpells = new int[6];
	public string defaultProfile;
	public int spawnedBarracks = 0;
	public MapSaver pvpMap;

	/// <summary>
	/// Durations in seconds: six hours and thirty minutes.
	/// </summary>
	public const int deIslingTime = 6 * 3600;
	public const int TDWaitTime = 30 * 60;
	/// <summary>
	/// Keys into PPlayer.scenariosUnlock, whose values are timestamps.
	/// </summary>
	public static string pvpStamp = "nextPvP";
	public static string looseStamp = "groundLoose";
	public static string landBonusStamp = "groundBonus";

	/// <summary>
	/// Arrow source slot+1 mapped to its target id; 0 is a valid target only when the island
	/// connections list it.
	/// </summary>
	public static Dictionary<int, int> arrows = new Dictionary<int, int>();
	/// <summary>
	/// Island index mapped to the island ids it connects to for PvP, filled by initArrows.
	/// </summary>
	public static Dictionary<int, List<int>> connections = new Dictionary<int, List<int>>();


	void Awake()
	{
		this.resources.Add(ResourceType.Wood, 0);
		this.resources.Add(ResourceType.Stone, 0);
		this.resources.Add(ResourceType.Iron, 0);
		this.resources.Add(ResourceType.Gold, 0);
		this.resources.Add(ResourceType.Gem, 0);
		this.resources.Add(ResourceType.Token, 0);
		
		this.availableSpells[0] = -1;
		this.availableSpells[1] = -1;
		this.availableSpells[2] = -1;
		this.availableSpells[3] = -1;
		this.availableSpells[4] = -1;
		this.availableSpells[5] = -1;
		
		this.unitGrades[ID.Swordman] = 1;
		this.unitGrades[ID.Crossbow] = 1;
		this.unitGrades[ID.Ironclad] = 1;
		this.unitGrades[ID.Mage] = 1;
	}


	/// <summary>
	/// Fills in rating keys on PPlayer.resources, not on this instance's resources.
	/// </summary>
	void Start()
	{
		if (!PPlayer.resources.ContainsKey(ResourceType.RatingTD))
			PPlayer.resources[ResourceType.RatingTD] = 0;
		if (!PPlayer.resources.ContainsKey(ResourceType.RatingPvP))
			PPlayer.resources[ResourceType.RatingPvP] = 0;
	}


	public static bool NetworkIsAvailable()
	{
		// Cellular data counts as unavailable; only Wi-Fi returns true.
		return iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork;
	}


	public static bool SpellIsAvailable(CitySpellData spell)
	{
		return spell.levelReq[0] <= Production.mageTower.level;
	}


	/// <summary>
	/// ep.x is the episode and ep.y the level. An episode with no progress entry is never reached.
	/// </summary>
	public static bool checkProgress(Vector2 ep)
	{
		int epn = (int)ep.x;
		if (!PPlayer.episodeProgress.ContainsKey(epn))
			return false;
		return PPlayer.episodeProgress[epn] >= (int)ep.y;
	}


	public static bool checkProgress(Vector2 ep, Vector2 prog)
	{
		// Compares the two as episode and then level, e.g. ep (2,3) against prog (2,5) is true and
		// against (1,9) is false.
		return prog.x > ep.x || (prog.x == ep.x && prog.y >= ep.y);
	}


	public static bool combatTutorialComplete
	{
		get
		{
			// Indexes episode 0 directly, so the key must already exist.
			return PPlayer.episodeProgress[0] != 0;
		}
	}


	public static bool cityTutorialComplete
	{
		get
		{
			return PPlayer.tutorialComplete.ContainsKey(TutorialLines.usePortal) && PPlayer.tutorialComplete[TutorialLines.usePortal];
		}
	}


	public static bool defTutorialComplete
	{
		get
		{
			return PPlayer.tutorialComplete.ContainsKey(TutorialLines.defTutor) && PPlayer.tutorialComplete[TutorialLines.defTutor];
		}
	}


	public static Vector2 lastCompleteMap
	{
		get
		{
			// Yields the largest episode key with positive progress, whatever the iteration order,
			// because a smaller key after a larger pick is skipped. With no such entry it stays
			// (0,0).
			Vector2 res = Vector2.zero;
			foreach (var item in PPlayer.episodeProgress)
			{
				if (item.Key < (int)res.x)
					continue;
				if (item.Value <= 0)
					continue;
				res = new Vector2(item.Key, item.Value);
			}
			return res;
		}
	}


	public static int unlockedEpisode
	{
		get
		{
			var lcm = lastCompleteMap;
			int episode = (int)lcm.x;
			// Once every path node of the last finished episode is done, the next one unlocks,
			// e.g. (1,5) with five nodes gives 2. The result is clamped to the last episode.
			if ((int)lcm.y >= Static.instance.story.episodes[episode].pathNodes.Count)
				++episode;
			return Mathf.Min(episode, Static.instance.story.episodes.Count - 1);
		}
	}


	public static int currentMapNum
	{
		get
		{
			int episode = unlockedEpisode;
			// Encodes episode and level as one number, e.g. episode 2 at progress 3 gives 23.
			return episode * 10 + PPlayer.episodeProgress[episode];
		}
	}


	public bool HasThisSpell(int spellID)
	{
		// Checks the mage tower's slots, not this.availableSpells.
		for (int i = 0; i < Production.mageTower.availableSpells.Length; ++i)
			if (spellID == Production.mageTower.availableSpells[i])
				return true;
		return false;
	}


	public static int spellSlots
	{
		get
		{
			int result = 0;
			if (Production.mageTower != null)
			{
				// Counts the thresholds in the first MageTowerData that the tower level meets,
				// e.g. numSlots [1,3,5] at level 4 gives 2.
				MageTowerData data = Item.GetAll<MageTowerData>()[0];
				for (int i = 0; i < data.numSlots.Count; ++i)
					if (Production.mageTower.level >= data.numSlots[i])
						++result;
			}
			return result;
		}
	}


	public static int availableSpellsCount
	{
		get
		{
			int result = 0;
			// Only IDs above zero count, so both -1 and 0 mean empty.
			if (Production.mageTower != null)
				for (int i = 0; i < spellSlots; ++i)
					if (Production.mageTower.availableSpells[i] > 0)
						++result;
			return result;
		}
	}


	public static bool canGradeSpells
	{
		get
		{
			if (Production.mageTower == null || Production.mageTowerIsBusy)
				return false;
			
			List<CitySpellData> dataList = Item.GetAll<CitySpellData>();
			foreach (var data in dataList)
			{
				int level = PPlayer.getLevel(data.ID);
				// levelReq is indexed by the current level, so it holds the tower level needed for
				// the next upgrade.
				if (level < data.maxLevel && data.levelReq[level] <= Production.mageTower.level)
					return true;
			}
			return false;
		}
	}


	public int availableHeroesCount
	{
		get
		{
			return PItem.GetAll<PHeroCamp>().Count;
		}
	}


	public static bool canGradeUnits
	{
		get
		{
			if (Production.labs == null || Production.labIsBusy)
				return false;
			
			List<CityMeleeData> dataList = Item.GetAll<CityMeleeData>();
			foreach (var data in dataList)
			{
				// Units whose appearance point in the story is not yet reached cannot be upgraded.
				if (!checkProgress(data.appear))
					continue;
				int level = PPlayer.getLevel(data.ID);
				if (level < data.maxLevel && data.levelReq[level] <= Production.labs.level)
					return true;
			}
			return false;
		}
	}

	
	public static void GainProgress(int currentEpisode, int currentLevel)
	{
		// Progress only advances when the level played is at or past the current frontier, e.g.
		// progress 3: level 3 gives 4, and replaying level 1 leaves it at 3.
		if (currentLevel >= PPlayer.episodeProgress[currentEpisode])
		{
			PPlayer.episodeProgress[currentEpisode] += 1;
		}
	}


	public void unlockEpisode()
	{
		if (unlockWait.y >= 0)
			PPlayer.scenariosUnlock[ExploreSManager.getScenID(unlockWait)] = Production.currentTimestamp + 2 * 3600;
		else
			PPlayer.scenariosUnlock[ExploreSManager.getScenID(unlockWait)] = Production.currentTimestamp + 30 * 60;
		GUIManager.instance.ShowEpisodeMap();
		// Cleared so the same wait is not applied twice.
		unlockWait = Vector2.zero;
	}


	public void ApplyVictory()
	{
		string id = ExploreSManager.getScenID(ExploreSManager.currentEpisode, ExploreSManager.currentLevel);
		// Only saved explore scenarios count; anything else is ignored.
		if (lastBattleID < 0 || !PPlayer.savedScenarios.ContainsKey(id) || !(PPlayer.savedScenarios[id] is PExploreScenario))
			return;
		if (BattleSManager.finalBattle)
		{
			// After the final battle the scenario and its unlock timer are deleted, so it starts
			// fresh next time. A negative level skips progress.
			if (ExploreSManager.currentLevel >= 0)
				GainProgress(ExploreSManager.currentEpisode, ExploreSManager.currentLevel);
			PPlayer.savedScenarios.Remove(id);
			PPlayer.scenariosUnlock.Remove(id);
		}
		else
		{
			PExploreScenario s = PPlayer.savedScenarios[id] as PExploreScenario;
			// An intermediate win only marks that enemy as beaten inside the saved scenario.
			if (lastBattleID < s.enemies.Count)
				s.enemies[lastBattleID] = true;
		}
	}


	#region PVP
	public static float winProb(int enemyElo, int playerElo = -1)
	{
		if (playerElo < 0)
			playerElo = PPlayer.resources[ResourceType.RatingPvP];
		// Logistic Elo curve with a 500-point scale: 1/(1+10^((enemy-player)/500)). Equal ratings
		// give 0.5, and an enemy 500 higher gives 1/11.
		float result = 1/(1+Mathf.Exp(Mathf.Log(10)*(enemyElo-playerElo)*0.002f));
		return result;
	}


	public static int getEnemyElo(float prob, int playerElo = -1)
	{
		if (playerElo < 0)
			playerElo = PPlayer.resources[ResourceType.RatingPvP];
		// Inverse of winProb, floored at 0. prob must lie strictly between 0 and 1, e.g. 0.83 at
		// player 1000 gives about 656.
		int result = Mathf.RoundToInt(500 * Mathf.Log10(1 / prob - 1) + playerElo);
		return Mathf.Max(result, 0);
	}


	public static bool TDAvaliable
	{
		get
		{
			if (!defTutorialComplete)
				return false;
			if (!PPlayer.scenariosUnlock.ContainsKey(looseStamp))
				PPlayer.scenariosUnlock[looseStamp] = Production.currentTimestamp + deIslingTime;
			// True while the loss timer is no more than one deIslingTime ahead of now. A missing
			// timer is created at exactly that limit.
			return PPlayer.scenariosUnlock[looseStamp] <= Production.currentTimestamp + deIslingTime;
		}
	}


	public static int getMapTD()
	{
		if (!TDAvaliable)
			return -1;
		int result = -1;
		foreach (var arrow in arrows)
		{
			// Arrows whose source slot now has negative elo are dropped. The search restarts after
			// each removal because changing a Dictionary during foreach throws.
			if (PPlayer.pvpEnemies[arrow.Key-1] != null && PPlayer.pvpEnemies[arrow.Key-1].elo < 0)
			{
				arrows.Remove(arrow.Key);
				return getMapTD();
			}
		}
		// Picks the highest slot with negative elo that still has a free empty target, and
		// registers its arrow.
		for (int i = 0; i < PPlayer.pvpEnemies.Length; ++i)
			if (PPlayer.pvpEnemies[i] != null && PPlayer.pvpEnemies[i].elo < 0 && canArrow(i, false) >= 0)
				result = i;
		if (result >= 0)
			arrows[result+1] = canArrow(result, false);
		return result;
	}


	public static void checkEnemyList()
	{
		if (PPlayer.pvpEnemies == null || PPlayer.pvpEnemies.Length < 22)
			PPlayer.pvpEnemies = new PvpInfo[22];
		if (!PPlayer.resources.ContainsKey(ResourceType.RatingPvP))
			PPlayer.resources[ResourceType.RatingPvP] = 0;
		
		arrows.Clear();

		List<int> queue = new List<int>();
		for (int i = 0; i < PPlayer.pvpEnemies.Length; ++i)
			if (PPlayer.pvpEnemies[i] != null && PPlayer.pvpEnemies[i].elo < 0)
				queue.Add(i);
		
		if (queue.Count > 0)
		{
			// The loss timer restarts when it is missing or the defence tutorial is unfinished.
			if (!PPlayer.scenariosUnlock.ContainsKey(looseStamp) || !PPlayer.tutorialComplete[TutorialLines.defTutor])
				PPlayer.scenariosUnlock[looseStamp] = Production.currentTimestamp + deIslingTime;
		}
		// Reversed so the highest slots are freed first. Each elapsed deIslingTime frees one slot
		// and pushes the timer on, e.g. a timer 13 hours old frees three slots.
		queue.Reverse();
		for (; queue.Count > 0 && PPlayer.scenariosUnlock[looseStamp] <= Production.currentTimestamp; PPlayer.scenariosUnlock[looseStamp] += deIslingTime)
		{
			PPlayer.pvpEnemies[queue[0]] = null;
			queue.RemoveAt(0);
		}
		
		queue.Clear();
		int numReqs = 0;
		for (int i = 0; i < PPlayer.pvpEnemies.Length; ++i)
		{
			// Keeps up to three empty slots to refill. Occupied enemies keep an arrow only while
			// empties plus kept enemies stay under three; the rest are cleared.
			if (PPlayer.pvpEnemies[i] == null && queue.Count < 3)
			{
				queue.Add(i);
				continue;
			}
			if (PPlayer.pvpEnemies[i] == null || PPlayer.pvpEnemies[i].elo < 0)
				continue;
			int options = canArrow(i, true);
			if (queue.Count + numReqs < 3 && options >= 0)
			{
				arrows[i+1] = options;
				++numReqs;
			}
			else
				PPlayer.pvpEnemies[i] = null;
		}
		
		while (numReqs < 3 && queue.Count > 0)
		{
			// The target win chance falls with the slot index: slot 0 asks for 0.83, slot 10 for
			// 0.53 and slot 21 for 0.20.
			Static.instance.StartCoroutine(DataTransfer.GetEnemyInfo(Player.getEnemyElo((83-queue[0]*3) / 100f), queue[0], enemyGetter));
			++numReqs;
			queue.RemoveAt(0);
		}
	}


	public static void initArrows(IslandIcon[] islands)
	{
		arrows.Clear();
		connections.Clear();
		// Island 0 gets no entry, so slot keys start at 1.
		for (int i = 1; i < islands.Length; ++i)
		{
			connections[i] = new List<int>();
			foreach (IslandIcon.IslandConnection connect in islands[i].pvpConnections)
			{
				connections[i].Add(connect.islandID);
			}
		}
	}


	static int canArrow(int slot, bool type) // type = true -> use in network task
	{
		// type false looks for empty slots and type true for negative-elo slots. A slot already
		// used as a source or target is skipped, unless this slot's existing arrow points to it,
		// which is returned at once.
		if (!connections.ContainsKey(slot+1))
			return -1;
		bool thisInUse = arrows.ContainsKey(slot+1);
		List<int> options = new List<int>();
		for (int i = 0; i < PPlayer.pvpEnemies.Length; ++i)
		{
			if (!type && PPlayer.pvpEnemies[i] == null || type && PPlayer.pvpEnemies[i] != null && PPlayer.pvpEnemies[i].elo < 0)
			{
				if (!arrows.ContainsKey(i+1) && !arrows.ContainsValue(i+1))
					options.Add(i+1);
				else if (thisInUse && arrows[slot+1] == i+1)
					return i+1;
			}
		}
		if (type)
		{
			if (connections[slot+1].Contains(0))
				options.Add(0);
			// In network mode target 0 is tried first, then higher ids first. The first candidate
			// in this slot's connections wins, else -1.
			options.Reverse();
		}
		for (int i = 0; i < options.Count; ++i)
			if (connections[slot+1].Contains(options[i]))
				return options[i];
		return -1;
	}


	static void enemyGetter(PvpInfo info, int slot)
	{
		// The fetched enemy is stored only if the slot can still get an arrow, otherwise it is
		// discarded.
		int getArrow = canArrow(slot, true);
		if (getArrow >= 0)
		{
			arrows[slot+1] = getArrow;
			PPlayer.pvpEnemies[slot] = info;
			if (GUIManager.inPVPMenu)
				GUIManager.instance.RefreshPVPLabels();
		}
	}
	#endregion


	#region LAND BONUS
	static double nextBonus
	{
		get
		{
			// Next 4:00 local time as a timestamp in seconds, by dropping minutes and seconds and
			// adding the hours left. For example, 10:15:30 gives now - 930 + 18*3600.
			DateTime dateTime = DateTime.Now;
			if (dateTime.Hour < 4)
				return Production.currentTimestamp - dateTime.Second - dateTime.Minute*60 + (4-dateTime.Hour)*3600;
			return Production.currentTimestamp - dateTime.Second - dateTime.Minute*60 + (28-dateTime.Hour)*3600;
		}
	}


	public static bool pvpBonusReady
	{
		get
		{
			// The first call only starts the timer, so it returns false.
			if (!PPlayer.scenariosUnlock.ContainsKey(landBonusStamp))
				PPlayer.scenariosUnlock[landBonusStamp] = nextBonus;
			else if (PPlayer.scenariosUnlock[landBonusStamp] <= Production.currentTimestamp && PPlayer.pvpEnemies != null)
			{
				for (int i = 0; i < PPlayer.pvpEnemies.Length; ++i)
					if (PPlayer.pvpEnemies[i] != null && PPlayer.pvpEnemies[i].elo < 0)
						return true;
			}
			return false;
		}
	}


	public static EnumDictionary countPVPBonus()
	{
		int essence = 0, shards = 0, tokens = 0;
		for (int i = 0; i < PPlayer.pvpEnemies.Length; ++i)
		{
			if (PPlayer.pvpEnemies[i] == null || PPlayer.pvpEnemies[i].elo >= 0)
				continue;
			// Slots ascend, so tokens ends as 1 + highest slot / 3 and shards uses only the
			// highest slot. Essence adds floor(3*(1+i*sqrt i)) per slot, e.g. slots 4 and 16 give
			// essence 27+195=222, tokens 6 and shards 1.
			tokens = 1 + Mathf.Max(tokens-1, i/3);
			shards = Mathf.Max(0, (i - 12) / 4);
			essence += (int)(3*(1+Mathf.Sqrt(i)*i));
		}

		EnumDictionary result = new EnumDictionary();
		if (essence > 0)
			result[ResourceType.Essence] = essence;
		if (tokens > 0)
			result[ResourceType.Token] = tokens;
		if (shards > 0)
			result[ResourceType.Shard] = shards;
		return result;
	}


	public static void collectPVPBonus()
	{
		if (!pvpBonusReady)
			return;
		if (!PPlayer.resources.ContainsKey(ResourceType.Essence))
			PPlayer.resources[ResourceType.Essence] = 0;
		if (!PPlayer.resources.ContainsKey(ResourceType.Shard))
			PPlayer.resources[ResourceType.Shard] = 0;
		EnumDictionary bonus = countPVPBonus();
		if (bonus.Count != 0)
		{
			// Particles fly to the headquarters offset by (2,0,2). Without one, resources are
			// still added but nothing is shown.
			PBuilding land = PItem.GetAll<PBuilding>().Find((PBuilding x) => { return x.data.getID() == (int)ID.Headquarters; });
			bool showFlyingParticles = land != null;
			Vector3 endPoint = new Vector3(2, 0, 2);
			if (showFlyingParticles)
				endPoint += land.pos;
			foreach (var it in bonus)
			{
				ResourceType rt = (ResourceType)it.Key;
				Production.AddToPlayer(rt, it.Value);
				if (showFlyingParticles)
				{
					// Resource particles are spawned only for types up to Gem in enum order.
					if (rt <= ResourceType.Gem)
						GUIManager.instance.SpawnResourceParticles(endPoint, it.Value, rt, false);
					FloatingGUI.instance.ShowNumber(it.Value, GUIManager.resourceColors[rt], endPoint);
				}
			}
		}
		// The timer moves to the next 4:00 even when the bonus was empty.
		PPlayer.scenariosUnlock[landBonusStamp] = Player.nextBonus;
		GUIManager.instance.RefreshBuildingMenu();
	}
	#endregion
}
