using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GUI's root (in the GUI prefab): selection of city buildings and their windows, the
/// resource bars, the map, bank and combat panels, the PvP labels, and the static helpers the GUI files
/// share.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public delegate void EventHandler();

	public static GUIManager instance;

	public static Camera guiCamera;
	public static bool inPVPMenu;

	public static ScrollMenu scrollMenu
	{
		get { return ScrollMenu.instance; }
	}

	public static Dictionary<ResourceType, Color> resourceColors = new Dictionary<ResourceType, Color>
	{
		{ ResourceType.None, Color.white },
		{ ResourceType.Wood, new Color(0.75f, 0.5f, 0.25f) },
		{ ResourceType.Stone, new Color(0.7f, 0.7f, 0.7f) },
		{ ResourceType.Iron, new Color(0.55f, 0.7f, 0.85f) },
		{ ResourceType.Gold, new Color(1f, 0.85f, 0f) },
		{ ResourceType.Gem, new Color(1f, 0.3f, 0.35f) },
		{ ResourceType.Token, new Color(0.3f, 1f, 0.4f) },
		{ ResourceType.RatingTD, Color.white },
		{ ResourceType.RatingPvP, Color.white },
		{ ResourceType.Essence, new Color(0.8f, 0.4f, 1f) },
		{ ResourceType.Shard, new Color(0.35f, 0.9f, 1f) }
	};

	/// <summary>
	/// Text tags the labels' font turns into the resource's icon; "{re}" is the gem.
	/// </summary>
	public static Dictionary<ResourceType, string> resourcesIcons = new Dictionary<ResourceType, string>
	{
		{ ResourceType.None, string.Empty },
		{ ResourceType.Wood, "{wo}" },
		{ ResourceType.Stone, "{st}" },
		{ ResourceType.Iron, "{ir}" },
		{ ResourceType.Gold, "{go}" },
		{ ResourceType.Gem, "{re}" },
		{ ResourceType.Token, "{to}" },
		{ ResourceType.RatingTD, "{td}" },
		{ ResourceType.RatingPvP, "{pv}" },
		{ ResourceType.Essence, "{es}" },
		{ ResourceType.Shard, "{sh}" }
	};

	[SerializeField]
	private Camera uiCamera; // the camera drawing the GUI; becomes guiCamera

	[SerializeField]
	private Sprite[] resourcesSprites; // index i is the icon of ResourceType i+1 (10 entries)

	[SerializeField]
	private ResourceBar[] resourceBars; // index i shows ResourceType i+1; null where a resource has no bar

	[SerializeField]
	private GameObject episodeMapPanel, bankPanel, combatPanel;

	[SerializeField]
	private GameObject attackButton; // on the combat panel; its click calls AttackConfirm

	[SerializeField]
	private UILabel[] pvpLabels; // label i shows PPlayer.pvpEnemies[i] (22 slots)

	public Sprite[] artEffectSprites; // index is the crystal's ID - 130 (Crystal_Health ... Crystal_Blood)

	public Sprite[] barracksButtons; // index is Barrack.index

	/// <summary>
	/// The selected city unit; a building at level 0 is one being placed.
	/// </summary>
	public Unit currentBuilding;

	/// <summary>
	/// Raised by the combat panel's attack button.
	/// </summary>
	public EventHandler onAttackConfirm;

	private List<CityBuilding> constructions = new List<CityBuilding>(); // buildings whose progress bar shows

	private void Awake()
	{
		instance = this;
		guiCamera = uiCamera;
		// Hidden before any scene's Start can show one.
		NGUITools.SetActive(episodeMapPanel, false);
		NGUITools.SetActive(bankPanel, false);
		NGUITools.SetActive(combatPanel, false);
	}

	private void Start()
	{
		RefreshResources(true);
	}

	private void OnEnable()
	{
		Production.onTick += OnTick;
	}

	private void OnDisable()
	{
		Production.onTick -= OnTick;
	}

	private void OnTick()
	{
		RefreshResources(false);
		// Production's tick has raised the level of finished constructions and cleared their stamp.
		for (int i = constructions.Count - 1; i >= 0; i--)
		{
			CityBuilding b = constructions[i];
			// A building gone with its scene gives its bar back too.
			if (!b || b.pData.upgradeTimestamp <= 0)
			{
				FloatingGUI.instance.HideProgress(b);
				constructions.RemoveAt(i);
			}
		}
	}

	private void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	//----------------------------------
	// STATIC HELPERS
	//----------------------------------

	/// <summary>
	/// Shows icon and label i for each amount i (ResourceType i+1) that is not zero or is flagged,
	/// hides the others and lays the grid out again.
	/// </summary>
	public static void BuildResourceList(int[] amounts, UI2DSprite[] icons, UILabel[] labels, UIGrid grid, bool[] flags = null)
	{
		for (int i = 0; i < icons.Length; i++)
		{
			bool show = amounts[i] != 0 || (flags != null && flags[i]);
			if (show)
			{
				icons[i].sprite2D = instance.resourcesSprites[i];
				labels[i].text = amounts[i].ToString();
			}
			NGUITools.SetActive(icons[i].gameObject, show);
			NGUITools.SetActive(labels[i].gameObject, show);
		}
		grid.Reposition();
	}

	/// <summary>
	/// The time still left of total once progress seconds are done, e.g. (30, 3725) gives
	/// "1h 01m".
	/// </summary>
	public static string BuildTimeLeftLabel(float progress, float total)
	{
		int left = Mathf.Max(0, Mathf.CeilToInt(total - progress));
		if (left >= 86400)
			return string.Format("{0}d {1:00}h", left / 86400, left % 86400 / 3600);
		if (left >= 3600)
			return string.Format("{0}h {1:00}m", left / 3600, left % 3600 / 60);
		if (left >= 60)
			return string.Format("{0}m {1:00}s", left / 60, left % 60);
		return string.Format("{0}s", left);
	}

	/// <summary>
	/// The word for gems that follows a gem price.
	/// </summary>
	public static string BuildGemLabel(int price)
	{
		return Localization.Get(price == 1 ? "gui_gem" : "gui_gems");
	}

	/// <summary>
	/// Puts first on the left and second on the right of the two places they hold.
	/// </summary>
	public static void SwitchSides(Transform first, Transform second)
	{
		Vector3 a = first.localPosition;
		Vector3 b = second.localPosition;
		float left = Mathf.Min(a.x, b.x);
		float right = Mathf.Max(a.x, b.x);
		a.x = left;
		b.x = right;
		first.localPosition = a;
		second.localPosition = b;
	}

	//----------------------------------
	// SELECTION AND WINDOWS
	//----------------------------------

	/// <summary>
	/// Selects the unit and opens its window: a barrack's, the hero of a hero camp, or the crystal
	/// shop. Buildings still at level 0 open none.
	/// </summary>
	public void SelectBuilding(Unit unit, bool moveCamera)
	{
		currentBuilding = unit;
		if (moveCamera)
			Static.instance.MainCamera.Focus(unit.transform.position);

		CityBuilding building = unit as CityBuilding;
		if (building == null || building.pData.level == 0)
			return;

		if (unit is Barrack)
			GUIBarrackWindow.instance.Show();
		else if (building.pData is PHeroCamp)
			GUIHeroWindow.instance.Show((building.pData as PHeroCamp).hero);
		else if (building.pData.id == BuildingId.ARTSHOP)
			GUIArtshopWindow.instance.Show();
	}

	/// <summary>
	/// Refreshes the resource bars and the labels of the open windows.
	/// </summary>
	public void RefreshBuildingMenu()
	{
		RefreshResources(false);
		foreach (Window w in GetComponentsInChildren<Window>())
			w.RefreshLabels();
	}

	//----------------------------------
	// RESOURCES
	//----------------------------------

	/// <summary>
	/// Each bar tweens to what PPlayer.resources holds, or is set at once.
	/// </summary>
	private void RefreshResources(bool instant)
	{
		for (int i = 0; i < resourceBars.Length; i++)
		{
			if (resourceBars[i] == null)
				continue;
			ResourceType type = (ResourceType)(i + 1);
			int amount = Production.Have(type);
			resourceBars[i].SetLimit(ResourceLimit(type, amount));
			if (instant)
				resourceBars[i].InstantSet(amount);
			else if (resourceBars[i].value != amount)
				resourceBars[i].value = amount;
		}
	}

	/// <summary>
	/// Sends an amount the player just got (from pos in the world) to its resource bar, which
	/// tweens to the new total and pumps its icon. The amount is already in PPlayer.resources; the
	/// last argument (callers pass false) is not used by this view.
	/// </summary>
	public void SpawnResourceParticles(Vector3 pos, int amount, ResourceType type, bool fromScreen)
	{
		RefreshResources(false);
		ResourceBar bar = resourceBars[(int)type - 1];
		if (bar != null)
			bar.IconPump();
	}

	/// <summary>
	/// The bar's full mark: what the built storages of that resource hold, or the amount itself
	/// (at least 1) where none holds it.
	/// </summary>
	private static int ResourceLimit(ResourceType type, int amount)
	{
		int limit = 0;
		foreach (PStore store in PItem.GetAll<PStore>())
		{
			if (store.type == type && store.level > 0)
				limit += (store.data as StorageData).capacity[store.level - 1];
		}
		return limit > 0 ? limit : Mathf.Max(amount, 1);
	}

	//----------------------------------
	// PANELS
	//----------------------------------

	public void ShowEpisodeMap()
	{
		NGUITools.SetActive(episodeMapPanel, true);
	}

	public void ShowBankMenu()
	{
		NGUITools.SetActive(bankPanel, true);
	}

	/// <summary>
	/// Shows or hides the combat panel; its attack button shows until the battle runs. The
	/// number (callers pass 0) is not shown by this view.
	/// </summary>
	public void ShowCombatMenu(bool show, bool inBattle, int wave)
	{
		NGUITools.SetActive(combatPanel, show);
		NGUITools.SetActive(attackButton, show && !inBattle);
	}

	/// <summary>
	/// The combat panel's attack button.
	/// </summary>
	public void AttackConfirm()
	{
		NGUITools.SetActive(attackButton, false);
		if (onAttackConfirm != null)
			onAttackConfirm();
	}

	/// <summary>
	/// Label i tells slot i of PPlayer.pvpEnemies: empty, an opponent with his rating, or a lost
	/// island (negative rating).
	/// </summary>
	public void RefreshPVPLabels()
	{
		for (int i = 0; i < pvpLabels.Length; i++)
		{
			PvpInfo enemy = PPlayer.pvpEnemies[i];
			if (enemy == null)
				pvpLabels[i].text = Localization.Get("gui_pvp_empty");
			else if (enemy.elo < 0)
				pvpLabels[i].text = string.Format(Localization.Get("gui_pvp_lost"), enemy.name);
			else
				pvpLabels[i].text = string.Format(Localization.Get("gui_pvp_enemy"), enemy.name, enemy.elo);
		}
	}

	//----------------------------------
	// CONSTRUCTION
	//----------------------------------

	/// <summary>
	/// Pays the price of the building being placed (currentBuilding at level 0) and starts its
	/// construction; a shortage is offered for gems, too few gems lead to the bank.
	/// </summary>
	public void ConfirmConstruction()
	{
		CityBuilding building = currentBuilding as CityBuilding;
		CityBuildingData data = building.pData.data as CityBuildingData;
		Production.PayPrice(data.price[building.pData.level], delegate () { StartConstruction(building, data); });
	}

	private void StartConstruction(CityBuilding building, CityBuildingData data)
	{
		PBuilding pData = building.pData;
		float time = data.buildingTime[pData.level];
		// Production's tick raises the level once the stamp is reached.
		pData.upgradeTimestamp = Production.currentTimestamp + time;
		FloatingGUI.instance.HideConstructionMenu(building);
		FloatingGUI.instance.ShowProgress(building,
			delegate (PBuilding b) { return time - (float)(b.upgradeTimestamp - Production.currentTimestamp); },
			delegate (PBuilding b) { return time; });
		constructions.Add(building);
		currentBuilding = null;
		RefreshBuildingMenu();
	}

	/// <summary>
	/// Drops the building being placed.
	/// </summary>
	public void CancelConstruction()
	{
		CityBuilding building = currentBuilding as CityBuilding;
		FloatingGUI.instance.HideConstructionMenu(building);
		PItem.Remove(building.pData);
		Destroy(building.gameObject);
		currentBuilding = null;
	}
}
