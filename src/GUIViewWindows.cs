/*
 * Builds the view's windows, the unit list and the building selection menu under a given root,
 * each on its own object from Add with its window component. Each builder makes child widgets with
 * the shared helpers and stores them in the window's fields by name through Set. Every item list
 * comes from ItemList, which gives the list a grid and one item made by the factory it is passed.
 * The factories nest: TrainingUnitIconItem builds on UnitIconItem, and EquipmentSlotItem builds on
 * InventorySlotItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The view's windows (barrack, hero, crystal shop, unit info), the unit list, the building
/// selection panel and the list items they fill.
/// </summary>
public static partial class GUIView
{
	/// <summary>
	/// Sets how many EquipmentSlot items BuildHeroWindow makes, Slot0 to Slot5, kept in that order
	/// in its slots list.
	/// </summary>
	const int heroSlots = 6; // a hero's bag holds 6 crystals
	/// <summary>
	/// BuildArtshopWindow makes this many AltarPillarNode objects, Node0 to Node9, all under Altar
	/// and in a single pillarNodes list in index order.
	/// </summary>
	const int pillarNodes = 10; // two pillars of five nodes

	//----------------------------------
	// WINDOWS
	//----------------------------------

	static void BuildBarrackWindow(GameObject root)
	{
		// The window has two unit lists: the available list takes plain UnitIcon items, while the
		// queue list inside the Training panel takes TrainingUnitIcon items, which add a progress
		// bar and a time label.
		GUIBarrackWindow window = Add<GUIBarrackWindow>(root, "BarrackWindow");
		GameObject go = window.gameObject;
		Set(window, "barrackIcon", Picture(go, "Icon"));
		Set(window, "recruitsCapacityLabel", Label(go, "Capacity", "gui_barrack_capacity"));

		UIScrollView available = Add<UIScrollView>(go, "Available");
		Set(window, "aUnitsScrollView", available);
		Set(window, "aUnitIcons", ItemList(available.gameObject, "Units", UnitIconItem<UnitIcon>));

		window.trainingMenuToggle = Add<UIToggle>(go, "TrainingTab");
		// The queue, the total wait label and the Finish button are children of this panel, not of
		// the window object.
		UIPanel training = Add<UIPanel>(go, "Training");
		Clips(training.gameObject, 0.3f, "TrainingOpen");
		Set(window, "trainingUnitsPanel", training);
		Set(window, "totalWaitLabel", Label(training.gameObject, "TotalWait"));
		UIButton finish = Button(training.gameObject, "Finish", window, "CompleteQueue");
		Set(window, "recruitsFinishButtonLabel", Label(finish.gameObject, "Label", "gui_barrack_finish"));
		UIScrollView queue = Add<UIScrollView>(training.gameObject, "Queue");
		Set(window, "tUnitsScrollView", queue);
		Set(window, "tUnitIcons", ItemList(queue.gameObject, "Units", TrainingUnitIconItem));
	}

	/// <summary>
	/// Equipment slots are made one by one in a loop and kept as a list, while the bag is an item
	/// list whose first item is a plain InventorySlot; the stats and description lists use the same
	/// factories as the info window.
	/// </summary>
	static void BuildHeroWindow(GameObject root)
	{
		GUIHeroWindow window = Add<GUIHeroWindow>(root, "HeroWindow");
		GameObject go = window.gameObject;
		// Banner sprite 0 is the heroes', 1 the Enchantress's.
		Set(window, "bannersSprites", Arts(2));
		// BannerLeft comes first, so banners[0] is the left banner and banners[1] the right.
		Set(window, "banners", new UI2DSprite[] { Picture(go, "BannerLeft"), Picture(go, "BannerRight") });

		UI2DSprite icon = Picture(go, "Icon");
		Set(window, "heroIcon", icon);
		Set(window, "iconTweener", Grow(icon.gameObject, 0.3f, Vector3.one * 0.8f));
		Set(window, "levelLabel", Label(go, "Level"));

		Set(window, "statsList", ItemList(go, "Stats", StatProgressItem));
		Set(window, "descriptionList", ItemList(go, "Description", StatAdvancedItem));

		GameObject slotHolder = Child(go, "Equipment");
		List<EquipmentSlot> slots = new List<EquipmentSlot>();
		for (int i = 0; i < heroSlots; i++)
			slots.Add(EquipmentSlotItem(slotHolder, "Slot" + i));
		Set(window, "slots", slots);

		Set(window, "inventorySlotList", ItemList(go, "Bag", InventorySlotItem<InventorySlot>));
	}

	static void BuildArtshopWindow(GameObject root)
	{
		GUIArtshopWindow window = Add<GUIArtshopWindow>(root, "ArtshopWindow");
		GameObject go = window.gameObject;

		Set(window, "inventorySlotList", ItemList(go, "Bag", InventorySlotItem<InventorySlot>));
		Set(window, "destructionSlot", InventorySlotItem<InventorySlot>(go, "Destruction"));
		Button(go, "Destroy", window, "Destroy");

		GameObject altar = Child(go, "Altar");
		// Index 0 is Core, 1 is CoreLeft and 2 is CoreRight.
		Set(window, "altarCoreSprites", new UI2DSprite[] { Picture(altar, "Core", Art()), Picture(altar, "CoreLeft", Art()), Picture(altar, "CoreRight", Art()) });
		Set(window, "leftPillarSlider", Slider(altar, "LeftPillar"));
		Set(window, "rightPillarSlider", Slider(altar, "RightPillar"));
		List<AltarPillarNode> nodes = new List<AltarPillarNode>();
		for (int i = 0; i < pillarNodes; i++)
		{
			AltarPillarNode node = Add<AltarPillarNode>(altar, "Node" + i);
			Set(node, "sprite", node.gameObject.AddComponent<UI2DSprite>());
			Set(node, "onSprite", Art());
			Set(node, "offSprite", Art());
			nodes.Add(node);
		}
		Set(window, "pillarNodes", nodes);

		UI2DSprite[] icons;
		UILabel[] labels;
		// icons and labels are reused by all three ResourceGrid calls and overwritten by each.
		// Each pair of Set calls must therefore come right after its own ResourceGrid call; if
		// they were moved later, every field would get the last grid's arrays.
		Set(window, "resourcesGrid", ResourceGrid(Child(go, "Resources"), out icons, out labels));
		Set(window, "resourcesIcons", icons);
		Set(window, "resourcesLabels", labels);

		UIButton craft = Button(go, "Craft", window, "Craft");
		// The craft grid and its Chance label are children of the Craft button's object, and the
		// premium grid below repeats this on PremiumCraft.
		Set(window, "craftResourcesGrid", ResourceGrid(craft.gameObject, out icons, out labels));
		Set(window, "craftResourcesIcons", icons);
		Set(window, "craftResourcesLabels", labels);
		Set(window, "craftProbabilityLabel", Label(craft.gameObject, "Chance"));

		UIButton premium = Button(go, "PremiumCraft", window, "PremiumCraft");
		Set(window, "premiumCraftResourcesGrid", ResourceGrid(premium.gameObject, out icons, out labels));
		Set(window, "premiumCraftResourcesIcons", icons);
		Set(window, "premiumCraftResourcesLabels", labels);
		Set(window, "premiumCraftProbabilityLabel", Label(premium.gameObject, "Chance"));
	}

	static void BuildInfoWindow(GameObject root)
	{
		// The info window uses the same StatProgressItem and StatAdvancedItem factories as the
		// hero window's lists.
		GUIInfoWindow window = Add<GUIInfoWindow>(root, "InfoWindow");
		GameObject go = window.gameObject;
		// 4 melee attack, 5 defense, 7 ranged attack, 10 experience; the rest are the other stats'.
		window.statsIcons = Arts(11);
		Set(window, "unitIcon", Picture(go, "Icon"));
		Set(window, "statsList", ItemList(go, "Stats", StatProgressItem));
		Set(window, "descriptionList", ItemList(go, "Description", StatAdvancedItem));
	}

	/// <summary>
	/// The unit type list (Swordman, Crossbowman, Ironclad first), hidden until opened; it grows
	/// from its first item when it wakes.
	/// </summary>
	static void BuildUnitList(GameObject root)
	{
		LSTUnits list = Add<LSTUnits>(root, "UnitList");
		// Items starts empty, and the Unit child made next is not added to it here.
		list.Items = new List<GUIListItem>();
		Add<GUIListItem>(list.gameObject, "Unit");
		// The list is deactivated last, after its Unit child exists, so the list and that child
		// both start hidden.
		list.gameObject.SetActive(false);
	}

	static void BuildBuildingSelection(GameObject root)
	{
		BuildingSelectionMenu menu = Add<BuildingSelectionMenu>(root, "BuildingSelection");
		GameObject go = menu.gameObject;
		// The panel is on the menu's own object, so the alpha tweener added next on that same
		// object works on this panel.
		UIPanel panel = go.AddComponent<UIPanel>();
		Set(menu, "buildingSelectionPanel", panel);
		Set(menu, "buildingSelectionTweener", Tween<TweenAlpha>(go, 0.2f));
		Set(menu, "buildingSelectionLabel", Label(go, "Name"));
		UIGrid grid = Add<UIGrid>(go, "Buttons");
		Set(menu, "buildingSelectionGrid", grid);
		// Its buttons are wired by the building code; the menu itself does nothing yet.
		UIButton interact = Button(grid.gameObject, "Interact");
		Set(menu, "interactIconTweener", Tween<TweenAlpha>(interact.gameObject, 0.2f));
		Set(menu, "buildingInteractButton", interact);
		Set(menu, "buildingInfoButton", Button(grid.gameObject, "Info"));
		Set(menu, "buildingUpgradeButton", Button(grid.gameObject, "Upgrade"));
		Set(menu, "buildingUpgradeFinishButton", Button(grid.gameObject, "UpgradeFinish"));
		Set(menu, "buildingCancelButton", Button(grid.gameObject, "Cancel"));
		Set(menu, "defaultInteractIcon", Art());
		Set(menu, "portalInteractIcon", Art());
	}

	//----------------------------------
	// LISTS AND THEIR ITEMS
	//----------------------------------

	/// <summary>
	/// A GUIItemList laid out by its grid, holding its first item (the one it grows from).
	/// </summary>
	static GUIItemList ItemList<T>(GameObject parent, string name, Func<GameObject, string, T> first) where T : GUIItem
	{
		// Items starts as a new empty list; the item built by first is only a child of the list's
		// object and is never added to Items.
		GUIItemList list = Add<GUIItemList>(parent, name);
		list.Items = new List<GUIListItem>();
		UIGrid grid = list.gameObject.AddComponent<UIGrid>();
		Set(list, "grid", grid);
		// The factory's return value is thrown away, so the list keeps no field that points at
		// this item.
		first(list.gameObject, "Item");
		return list;
	}

	static T UnitIconItem<T>(GameObject parent, string name) where T : UnitIcon
	{
		// Both unit icon kinds use this factory, and T decides which component the item carries.
		// infoButton and dismissButton keep the buttons' GameObjects, not the UIButtons.
		T item = Add<T>(parent, name);
		GameObject go = item.gameObject;
		UI2DSprite icon = Picture(go, "Icon");
		Set(item, "icon", icon);
		Set(item, "pumpTweener", Grow(icon.gameObject, 0.2f, Vector3.one * 1.2f));
		Set(item, "amountLabel", Label(go, "Amount"));
		Set(item, "infoButton", Button(go, "Info", item, "Info").gameObject);
		Set(item, "dismissButton", Button(go, "Dismiss", item, "Dismiss").gameObject);
		return item;
	}

	static TrainingUnitIcon TrainingUnitIconItem(GameObject parent, string name)
	{
		// The full unit icon is built first, so a training icon has every UnitIcon part plus the
		// bar, and its time label sits inside the bar's object.
		TrainingUnitIcon item = UnitIconItem<TrainingUnitIcon>(parent, name);
		UISlider bar = Slider(item.gameObject, "Progress");
		Set(item, "progressBar", bar);
		Set(item, "timeLabel", Label(bar.gameObject, "Time"));
		return item;
	}

	static T InventorySlotItem<T>(GameObject parent, string name) where T : InventorySlot
	{
		T slot = Add<T>(parent, name);
		slot.gameObject.AddComponent<UI2DSprite>().sprite2D = Art(); // the empty slot's frame
		// The icon is a child picture, separate from the frame sprite on the slot's own object.
		slot.icon = Picture(slot.gameObject, "Icon");
		Set(slot, "gradeLabel", Label(slot.gameObject, "Grade"));
		return slot;
	}

	static EquipmentSlot EquipmentSlotItem(GameObject parent, string name)
	{
		EquipmentSlot slot = InventorySlotItem<EquipmentSlot>(parent, name);
		// The Level label is a child of the lock's object, so whatever shows or hides lockObject
		// takes the label along with it.
		UI2DSprite lockSprite = Picture(slot.gameObject, "Lock", Art());
		Set(slot, "lockObject", lockSprite.gameObject);
		Set(slot, "lockLabel", Label(lockSprite.gameObject, "Level"));
		return slot;
	}

	static StatProgress StatProgressItem(GameObject parent, string name)
	{
		StatProgress stat = Add<StatProgress>(parent, name);
		GameObject go = stat.gameObject;
		Set(stat, "icon", Picture(go, "Icon"));
		Set(stat, "nameLabel", Label(go, "Name"));
		// The item gets two bars, NextBar then ValueBar, each with its own Foreground picture from
		// Bar.
		Set(stat, "nextBar", Bar<UIProgressBar>(go, "NextBar"));
		Set(stat, "valueBar", Bar<UIProgressBar>(go, "ValueBar"));
		Set(stat, "valueLabel", Label(go, "Value"));
		return stat;
	}

	static StatAdvanced StatAdvancedItem(GameObject parent, string name)
	{
		StatAdvanced stat = Add<StatAdvanced>(parent, name);
		Set(stat, "nameLabel", Label(stat.gameObject, "Name"));
		Set(stat, "valueLabel", Label(stat.gameObject, "Value"));
		return stat;
	}

	/// <summary>
	/// A progress bar (or slider) with its foreground widget.
	/// </summary>
	static T Bar<T>(GameObject parent, string name) where T : UIProgressBar
	{
		// foregroundWidget is the widget the bar sizes to its value; Slider can use this method
		// because UISlider derives from UIProgressBar.
		T bar = Add<T>(parent, name);
		bar.foregroundWidget = Picture(bar.gameObject, "Foreground", Art());
		return bar;
	}

	static UISlider Slider(GameObject parent, string name)
	{
		return Bar<UISlider>(parent, name);
	}
}
