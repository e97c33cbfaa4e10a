/*
 * Shows a hero's details window: equipped and bag artifacts as drag-and-drop slots, stat bars, a
 * description list and level-dependent banners. Show(PUnit) stores the hero, then Show() opens the
 * shared paper menu and calls RefreshLabels, which rebuilds every slot and stat from the player
 * bag, the hero's bag and the hero's level data. Dragging runs OnDragStart, then OnDrop or
 * OnDragEnd; currentDrag carries the picked slot between those calls. A drop swaps artifacts
 * between any two slots, so items move between the player bag and the hero, and the whole window
 * is refreshed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GUIHeroWindow : Window
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no window object is alive.
	/// </summary>
	public static GUIHeroWindow instance;

	[SerializeField]
	private UI2DSprite heroIcon;
	[SerializeField]
	private UITweener iconTweener;
	[SerializeField]
	private GUIItemList descriptionList;
	[SerializeField]
	private GUIItemList statsList;
	[SerializeField]
	private UILabel levelLabel;
	[SerializeField]
	private List<EquipmentSlot> slots = new List<EquipmentSlot>();
	[SerializeField]
	private Sprite[] bannersSprites;
	[SerializeField]
	private UI2DSprite[] banners;

	[SerializeField]
	private GUIItemList inventorySlotList;

	PHero hero;
	/// <summary>
	/// The slot picked up in OnDragStart, read by OnDrop to know the swap source.
	/// </summary>
	DraggableGUIItem currentDrag;

	void Awake()
	{
		instance = this;
	}
	void OnDestroy()
	{
		instance = null;
	}

	public override void RefreshLabels()
	{
		HeroData data = hero.data as HeroData;
		MeleeData m = data.data as MeleeData;

		#region Bag

		Bag playerBag = PPlayer.bag;
		int bagCount = playerBag.art.Length;
		inventorySlotList.RefreshList(bagCount);

		List<ArtData> artifactDatas = Item.GetAll<ArtData>();

		for (int i = 0; i < bagCount; i++)
		{
			InventorySlot s = inventorySlotList[i] as InventorySlot;

			if (playerBag.art[i] != null)
			{
				s.Set(i, OnDragStart, OnDragEnd, OnDrop);

				ArtData ad = artifactDatas.Find(a => a.ID == playerBag.art[i].id);
				s.Set(ad.icon[playerBag.art[i].level], playerBag.art[i].grade, playerBag, ArtifactInfo);

			}
			else
			{
				s.Set(i, null, OnDragEnd, OnDrop);
				s.Set(null, 0, playerBag, null);
			}
		}

		// From here playerBag is the hero's own bag, so the crystal bonuses below count only
		// equipped artifacts, not the player's inventory.
		playerBag = hero.bag;
		for (int i = 0; i < slots.Count; i++)
		{
			// A slot is usable when the count for the current level exceeds its index; e.g.
			// numArtSlots {1,2,2,3} at level 2 unlocks indices 0 and 1.
			bool unlocked = data.numArtSlots[hero.level - 1] > i;

			if (playerBag.art[i] != null)
			{
				slots[i].Set(i, OnDragStart, OnDragEnd, OnDrop);

				ArtData ad = artifactDatas.Find(a => a.ID == playerBag.art[i].id);
				slots[i].Set(ad.icon[playerBag.art[i].level], playerBag.art[i].grade, playerBag, unlocked, ArtifactInfo);


			}
			else
			{
				int heroLevelUnlock = 0;

				// Finds the first level whose count exceeds this index; with {1,2,2,3}, slot 2
				// gives l = 3, so heroLevelUnlock is 4 and is passed where filled slots pass the
				// grade.
				if (!unlocked)
				{
					for (int l = 0; l < data.numArtSlots.Length; l++)
					{
						if (data.numArtSlots[l] > i)
						{
							heroLevelUnlock = l + 1;
							break;
						}
					}
					// Locked slots get no drag or drop handlers.
					slots[i].Set(i, null, null, null);
				}
				else
				{
					slots[i].Set(i, null, OnDragEnd, OnDrop);
				}

				slots[i].Set(null, heroLevelUnlock, playerBag, unlocked, null);
			}
		}

		#endregion

		heroIcon.sprite2D = m.mainImage;

		int lv = hero != null ? hero.level : PPlayer.getLevel(hero.id) - 1;
		// lv - 1 indexes the current level and att the next one; at max level att falls back to
		// the current one. With maxLevel 10 and lv 10, mlv is 9, isMax holds and att is 9.
		int mlv = m.maxLevel - 1;
		bool isMax = mlv == lv - 1;
		int att = isMax ? lv - 1 : lv;

		PaperMenu.instance.titleLabel.localize.key = ((ID)(hero.data as CityUnitData).ID).ToString();
		PaperMenu.instance.titleLabel.Localize();
		levelLabel.localize.key = "gui_hero_level";
		levelLabel.Localize();
		levelLabel.text = string.Format(levelLabel.text, lv);

		// Enchantress gets the second banner sprite; Hide resets both banners to the first.
		if ((hero.data as CityUnitData).ID == (int)ID.Enchantress)
		{
			banners[0].sprite2D = bannersSprites[1];
			banners[1].sprite2D = bannersSprites[1];
		}
		else
		{
			banners[0].sprite2D = bannersSprites[0];
			banners[1].sprite2D = bannersSprites[0];
		}

		bool shpf = true;
		bool satk = true;
		bool expf = true;
		int n = (shpf ? 1 : 0) + (satk ? 1 : 0) + (expf ? 1 : 0);
		int val, represent, max;
		int idx = 0;

		statsList.RefreshList(n);

		if (shpf)
		{
			val = m.maxHP[lv - 1];
			represent = isMax ? val : m.maxHP[att];
			max = m.maxHP[mlv];

			int defBonus = 0;
			foreach (PArt p in playerBag.art)
			{
				if (p != null)
				{
					// Only health crystals add to defense, using the value for their upgrade level.
					if (p.id == (int)ID.Crystal_Health)
						defBonus += (Data.GetByID(p.id) as ArtData).value[p.level];
				}
			}

			(statsList.list[idx] as StatProgress).Set(GUIInfoWindow.instance.statsIcons[5], "gui_unitinfo_defense", val + defBonus, represent + defBonus, max + defBonus, "{0} [5EC5EA]+ {1}[-]", true);
			idx++;
		}
		if (satk)
		{
			// Shown attack is damage divided by attackSpeed, rounded up; 25 damage at speed 2
			// shows 13.
			val = Mathf.CeilToInt(m.damage[lv - 1] / m.attackSpeed);
			represent = isMax ? val : Mathf.CeilToInt(m.damage[att] / m.attackSpeed);
			max = Mathf.CeilToInt(m.damage[mlv] / m.attackSpeed);

			int attackIcon = (m is RangerData) ? 7 : 4;

			// bonus
			int bonusAtkPower = 0;
			foreach (PArt p in playerBag.art)
			{
				if (p != null)
				{
					// Only attack crystals add to attack, using the value for their upgrade level.
					if (p.id == (int)ID.Crystal_Attack)
						bonusAtkPower += (Data.GetByID(p.id) as ArtData).value[p.level];
				}
			}

			(statsList.list[idx] as StatProgress).Set(GUIInfoWindow.instance.statsIcons[attackIcon], "gui_unitinfo_attack", val + bonusAtkPower, represent + bonusAtkPower, max + bonusAtkPower, "{0} [5EC5EA]+ {1}[-]", true);
			idx++;
		}
		if (expf)
		{
			val = (int)hero.curExp;
			// The bar tops out at the experience needed for the current level.
			represent = max = data.expReq[hero.level - 1];
			(statsList.list[idx] as StatProgress).Set(GUIInfoWindow.instance.statsIcons[10], "gui_unitinfo_exp", val, represent, max, "{0} [5EC5EA]/ {1}[-]", false);
			idx++;
		}

		n = 4;
		descriptionList.RefreshList(n);
		(descriptionList.list[0] as StatAdvanced).Set("gui_unitinfo_movementspeed", m.moveSpeed.ToString());
		(descriptionList.list[1] as StatAdvanced).Set("gui_unitinfo_attackspeed", m.attackSpeed.ToString());
		(descriptionList.list[2] as StatAdvanced).Set("gui_unitinfo_attackpower", m.damage[lv - 1].ToString());
		(descriptionList.list[3] as StatAdvanced).Set("gui_unitinfo_attackradius", m.attackRange.ToString());


	}

	public void ArtifactInfo(DraggableGUIItem d)
	{
		GUIArtshopWindow.ArtifactUpgradeInfo(d, RefreshLabels);
	}

	public void Show(PUnit hero)
	{
		this.hero = hero as PHero;

		Show();
	}

	public override void Show()
	{
		base.Show();
		// Previous/next arrows appear only when there is more than one hero camp.
		PaperMenu.instance.Show(PItem.GetAll<PHeroCamp>().Count > 1, true, false, true, ShowPrevHero, ShowNextHero, Hide, null);
		RefreshLabels();
		iconTweener.PlayForward();
		// Resetting between the two plays restarts the icon tween from its start each time the
		// window opens.
		iconTweener.ResetToBeginning();
		iconTweener.PlayForward();
	}

	public override void Hide()
	{
		base.Hide();
		banners[0].sprite2D = bannersSprites[0];
		banners[1].sprite2D = bannersSprites[0];
		// Puts back a slot hidden by an unfinished drag.
		CancelDrag();
	}

	// -----------------------------------------
	public void ShowNextHero()
	{
		List<PHeroCamp> heroes = PItem.GetAll<PHeroCamp>();
		int i = heroes.FindIndex(u => u.hero == hero) + 1;

		// Steps to the next hero camp, wrapping from the last to the first.
		Show(heroes[(i >= heroes.Count) ? 0 : i].hero);
	}
	public void ShowPrevHero()
	{
		List<PHeroCamp> heroes = PItem.GetAll<PHeroCamp>();
		int i = heroes.FindIndex(u => u.hero == hero) - 1;

		// Steps back, wrapping from the first to the last.
		Show(heroes[(i < 0) ? heroes.Count - 1 : i].hero);
	}
	#region Drag n Drop

	public void OnDragStart(DraggableGUIItem d)
	{
		if (d == null)
			return;

		InventorySlot s = d as InventorySlot;
		UICursor.Set(s.icon.sprite2D);
		// The source slot stays hidden while its icon follows the cursor; CancelDrag shows it
		// again.
		s.Hide();
		currentDrag = d;
	}
	public void OnDragEnd(DraggableGUIItem d)
	{
		CancelDrag();
	}
	public void OnDrop(DraggableGUIItem d)
	{
		if (d == null || currentDrag == null)
		{
			CancelDrag();
			return;
		}

		// Both slots may belong to different bags, since each carries its own bag and index.
		InventorySlot source = currentDrag as InventorySlot;
		InventorySlot target = d as InventorySlot;

		// swap
		PArt tempHold = target.bag.art[target.index];

		target.bag.art[target.index] = source.bag.art[source.index];
		source.bag.art[source.index] = tempHold;

		RefreshLabels();

		currentDrag = null;
		UICursor.Set(null);
	}
	void CancelDrag()
	{
		// Shows the dragged slot again, if any, and clears the cursor; currentDrag itself is left
		// as is.
		InventorySlot s = currentDrag as InventorySlot;
		UICursor.Set(null);

		if (s)
			s.Show();
	}

	#endregion
}
