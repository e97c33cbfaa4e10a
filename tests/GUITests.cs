using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Boot;

/// <summary>
/// The GUI from the started game: the windows, popups, menus, messages, resource bars, floating
/// elements and the unit list of the spawned view, through their own methods.
/// </summary>
public class GUITests
{
	//----------------------------------
	// HELPERS
	//----------------------------------

	/// <summary>
	/// The started game, past its loading screen (the first city load sends OnLevelWasLoaded,
	/// which clears the messages), with resources set.
	/// </summary>
	static void Start(int gold = 0, int gems = 0)
	{
		Boot.Start();
		StandIn.Run(3);
		PPlayer.resources[ResourceType.Gold] = gold;
		PPlayer.resources[ResourceType.Gem] = gems;
	}

	static bool Shown(object target, string field)
	{
		object o = Field<object>(target, field);
		GameObject go = o as GameObject ?? ((Component)o).gameObject;
		return go.activeInHierarchy;
	}

	static T Building<T>(PBuilding pData) where T : CityBuilding
	{
		T b = new GameObject(typeof(T).Name).AddComponent<T>();
		b.pData = pData;
		return b;
	}

	static Barrack NewBarrack(int level)
	{
		return Building<Barrack>(new PBarrack { id = (int)ID.HumanCamp, level = level });
	}

	/// <summary>
	/// Lets the popup's open or close tweens end.
	/// </summary>
	static void Settle()
	{
		StandIn.Run(0.3f);
	}

	static void Click(Component button)
	{
		button.SendMessage("OnClick");
	}

	//----------------------------------
	// BARRACK WINDOW
	//----------------------------------

	// A barrack's window lists the units; an icon's click hires one for gold into the queue,
	// whose wait and Finish price show; its pop shows in the open window, and the icon's dismiss
	// button takes it off again.
	[Fact]
	public void BarrackWindowHiresAndDismissesThroughItsIcons()
	{
		Start(gold: 100);
		Barrack barrack = Building<Barrack>(Production.barracks[0]);
		GUIManager.instance.SelectBuilding(barrack, false);
		GUIBarrackWindow window = GUIBarrackWindow.instance;
		Assert.True(window.gameObject.activeInHierarchy);
		Assert.Equal("Barrack 1", GUIManager.scrollMenu.titleLabel.text);
		Assert.Equal(Item.GetAll<CityMeleeData>().Count, window.aUnitIcons.list.Count);
		UnitIcon icon = (UnitIcon)window.aUnitIcons.list.Find(delegate (GUIListItem i) { return ((UnitIcon)i).ut.ID == (int)ID.Swordman_Hire; });

		Click(icon);
		Assert.Equal(90, PPlayer.resources[ResourceType.Gold]);
		Assert.Equal(1, Amount(barrack.pData.queue, ID.Swordman_Hire));
		Assert.Equal("Recruits 1/20", Text(window, "recruitsCapacityLabel"));
		Assert.Equal("+1", Text(window.tUnitIcons[0], "amountLabel"));
		StandIn.Step();
		Assert.True(Shown(window.tUnitIcons[0], "progressBar"));
		// The queue's total wait and its Finish price count down while it trains.
		Assert.Equal("10s", Text(window, "totalWaitLabel"));
		Assert.Equal("Finish {re}1", Text(window, "recruitsFinishButtonLabel"));
		barrack.pData.finishTimestamp -= 4;
		StandIn.Step();
		Assert.Equal("6s", Text(window, "totalWaitLabel"));

		barrack.pData.finishTimestamp -= 60;
		StandIn.Run(1.1f);
		Assert.Empty(window.tUnitIcons.list);
		Assert.Equal("1", Text(icon, "amountLabel"));
		Assert.Equal(1, barrack.transform.childCount);
		Assert.True(Shown(icon, "dismissButton"));

		Click(Field<GameObject>(icon, "dismissButton").transform);
		PopupGUI popup = PopupGUI.instance;
		Assert.Equal("Dismiss units", Text(popup, "unitRangeTitleLabel"));
		Settle();
		popup.UnitRangeConfirm();
		Assert.Empty(barrack.pData.units);
		Assert.Equal("Recruits 0/20", Text(window, "recruitsCapacityLabel"));
		Assert.False(Shown(icon, "dismissButton"));
	}

	// The scroll's arrows go to the next built barrack (one at level 0 is skipped); the info
	// button opens the unit's stats in the scroll, whose return button goes back to the barrack.
	[Fact]
	public void BarrackNavigationAndUnitInfo()
	{
		Start();
		Barrack first = Building<Barrack>(Production.barracks[0]), site = NewBarrack(0), second = NewBarrack(2);
		GUIManager.instance.SelectBuilding(first, false);
		GUIBarrackWindow window = GUIBarrackWindow.instance;

		Click(Field<UIButton>(ScrollMenu.instance, "nextButton"));
		Assert.Same(second, GUIManager.instance.currentBuilding);
		Assert.Equal("Barrack 3", GUIManager.scrollMenu.titleLabel.text);
		Assert.Equal("Recruits 0/30", Text(window, "recruitsCapacityLabel"));
		window.ShowNextBarrack();
		Assert.Same(first, GUIManager.instance.currentBuilding);
		window.ShowPrevBarrack();
		Assert.Same(second, GUIManager.instance.currentBuilding);

		CityMeleeData crossbow = Unit(ID.Crossbow_Hire);
		window.UnitInfo(crossbow);
		Assert.True(GUIInfoWindow.instance.gameObject.activeInHierarchy);
		Assert.False(window.gameObject.activeInHierarchy);
		Assert.Equal("Crossbowman", GUIManager.scrollMenu.titleLabel.text);
		MeleeData m = crossbow.data as MeleeData;
		int now = Mathf.CeilToInt(m.damage[0] / m.attackSpeed), next = Mathf.CeilToInt(m.damage[1] / m.attackSpeed);
		StatProgress attack = (StatProgress)Field<GUIItemList>(GUIInfoWindow.instance, "statsList")[1];
		Assert.Equal(now + " [5EC5EA]+ " + (next - now) + "[-]", Text(attack, "valueLabel"));

		Click(Field<UIButton>(ScrollMenu.instance, "returnButton"));
		Assert.False(GUIInfoWindow.instance.gameObject.activeInHierarchy);
		Assert.True(window.gameObject.activeInHierarchy);
		Assert.Equal("Barrack 3", GUIManager.scrollMenu.titleLabel.text);
	}

	//----------------------------------
	// HERO WINDOW
	//----------------------------------

	static PHero NewHero(int level)
	{
		PHero hero = new PHero { id = (int)ID.Champion, level = level };
		hero.bag.art = new PArt[6]; // as a loaded hero has
		PHeroCamp camp = new PHeroCamp { id = (int)ID.HeroCamp, level = 1, hero = hero };
		GUIManager.instance.SelectBuilding(Building<CityBuilding>(camp), false);
		return hero;
	}

	// The hero camp opens its hero; a crystal dragged from the bag onto the hero adds its bonus.
	[Fact]
	public void HeroWindowEquipsACrystalFromTheBag()
	{
		Start();
		PArt crystal = new PArt { id = (int)ID.Crystal_Health };
		PPlayer.bag.packCrystal(crystal, 0);
		PHero hero = NewHero(2);

		GUIHeroWindow window = GUIHeroWindow.instance;
		Assert.True(window.gameObject.activeInHierarchy);
		Assert.Equal("Champion", PaperMenu.instance.titleLabel.text);
		Assert.Equal("Level 2", Text(window, "levelLabel"));
		MeleeData m = (hero.data as HeroData).data as MeleeData;
		StatProgress defense = (StatProgress)Field<GUIItemList>(window, "statsList")[0];
		string gain = " [5EC5EA]+ " + (m.maxHP[2] - m.maxHP[1]) + "[-]";
		Assert.Equal(m.maxHP[1] + gain, Text(defense, "valueLabel"));

		InventorySlot bagSlot = (InventorySlot)Field<GUIItemList>(window, "inventorySlotList")[0];
		EquipmentSlot heroSlot = Field<List<EquipmentSlot>>(window, "slots")[0];
		bagSlot.OnDragStart();
		Assert.False(bagSlot.icon.gameObject.activeSelf);
		Assert.NotNull(UICursor.sprite);
		heroSlot.OnDrop(bagSlot.gameObject);
		bagSlot.OnDragEnd();

		Assert.Same(crystal, hero.bag.art[0]);
		Assert.Null(PPlayer.bag.art[0]);
		Assert.Null(UICursor.sprite);
		Assert.Same((Data.GetByID(crystal.id) as ArtData).icon[0], heroSlot.icon.sprite2D);
		int bonus = (Data.GetByID(crystal.id) as ArtData).value[0];
		Assert.Equal((m.maxHP[1] + bonus) + gain, Text(defense, "valueLabel"));
	}

	// The hero's slots open with his level (numArtSlots 1, 2, 2, 3, 4); a locked slot takes no drop.
	[Fact]
	public void HeroSlotsAreLockedByLevel()
	{
		Start();
		PArt crystal = new PArt { id = (int)ID.Crystal_Attack };
		PPlayer.bag.packCrystal(crystal, 0);
		NewHero(1);
		GUIHeroWindow window = GUIHeroWindow.instance;
		List<EquipmentSlot> slots = Field<List<EquipmentSlot>>(window, "slots");

		Assert.False(Shown(slots[0], "lockObject"));
		Assert.True(Shown(slots[1], "lockObject"));
		Assert.Equal("Level 2", Text(slots[1], "lockLabel"));
		Assert.Equal("Level 4", Text(slots[2], "lockLabel"));
		Assert.Equal("Level 5", Text(slots[3], "lockLabel"));
		Assert.Equal(string.Empty, Text(slots[4], "lockLabel"));

		InventorySlot bagSlot = (InventorySlot)Field<GUIItemList>(window, "inventorySlotList")[0];
		bagSlot.OnDragStart();
		slots[1].OnDrop(bagSlot.gameObject);
		bagSlot.OnDragEnd();
		Assert.Same(crystal, PPlayer.bag.art[0]);
		Assert.True(bagSlot.icon.gameObject.activeSelf);
	}

	//----------------------------------
	// CRYSTAL SHOP
	//----------------------------------

	// The altar opens the crystal shop with its prices and chance; drops work across bags (a
	// crystal dragged onto the altar's taken slot swaps with it), an empty slot starts no drag,
	// and Destroy gives the crystal's remains.
	[Fact]
	public void ArtshopMovesCrystalsAcrossBagsAndDestroysThem()
	{
		Start();
		PArt a = new PArt { id = (int)ID.Crystal_Health }, b = new PArt { id = (int)ID.Crystal_Blood };
		PPlayer.bag.packCrystal(a, 2);
		PPlayer.tbag.packCrystal(b, 0);
		GUIManager.instance.SelectBuilding(Building<CityBuilding>(new PBuilding { id = BuildingId.ARTSHOP, level = 1 }), false);
		GUIArtshopWindow window = GUIArtshopWindow.instance;
		Assert.True(window.gameObject.activeInHierarchy);
		Assert.Equal("Altar level 1", PaperMenu.instance.titleLabel.text);
		Assert.Equal("Success 50%", Text(window, "craftProbabilityLabel"));
		Assert.Equal("1000", Field<UILabel[]>(window, "craftResourcesLabels")[3].text);
		Assert.Equal("50", Field<UILabel[]>(window, "premiumCraftResourcesLabels")[4].text);

		InventorySlot bagSlot = (InventorySlot)Field<GUIItemList>(window, "inventorySlotList")[2];
		InventorySlot destruction = Field<InventorySlot>(window, "destructionSlot");
		bagSlot.OnDragStart();
		destruction.OnDrop(bagSlot.gameObject);
		bagSlot.OnDragEnd();
		Assert.Same(a, PPlayer.tbag.art[0]);
		Assert.Same(b, PPlayer.bag.art[2]);
		Assert.Same((Data.GetByID(a.id) as ArtData).icon[0], destruction.icon.sprite2D);

		InventorySlot empty = (InventorySlot)Field<GUIItemList>(window, "inventorySlotList")[5];
		empty.OnDragStart();
		destruction.OnDrop(empty.gameObject);
		Assert.Same(a, PPlayer.tbag.art[0]);

		int remains = CrystalCraft.getRemains(a)[ResourceType.Essence];
		window.Destroy();
		Assert.Null(PPlayer.tbag.art[0]);
		Assert.Equal(remains.ToString(), Field<UILabel[]>(window, "resourcesLabels")[8].text);
		Assert.Null(destruction.icon.sprite2D);
	}

	//----------------------------------
	// POPUPS
	//----------------------------------

	// Settings toggle the sounds and keep them in PlayerPrefs; the popup closes after its tween.
	[Fact]
	public void SettingsPopupTogglesSoundsAndCloses()
	{
		Start();
		PopupGUI popup = PopupGUI.instance;
		popup.ShowSettings();
		Assert.True(Shown(popup, "settingsGameObject"));
		Assert.True(Shown(popup, "fadeGameObject"));
		Assert.Equal("On", Text(popup, "sfxButtonLabel"));
		popup.ToggleSFX();
		Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
		Assert.Equal("Off", Text(popup, "sfxButtonLabel"));
		Assert.Same(Field<Sprite>(popup, "offSprite"), Field<UI2DSprite>(popup, "sfxButtonSprite").sprite2D);
		popup.ToggleMusic();
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));

		Settle();
		popup.Cancel();
		Settle();
		Assert.False(Shown(popup, "settingsGameObject"));
		Assert.False(Shown(popup, "fadeGameObject"));
	}

	// Confirm and cancel run their handlers only when the popup is fully shown, and each once.
	[Fact]
	public void PopupConfirmsOnlyWhenFullyShown()
	{
		Start();
		PopupGUI popup = PopupGUI.instance;
		int confirmed = 0, cancelled = 0;
		popup.ShowReturnToTownConfirm(delegate () { confirmed++; }, delegate () { cancelled++; });
		Assert.Equal("Return to the town? The battle will be lost.", Text(popup, "characterConfirmDescriptionLabel"));
		popup.Confirm();
		Assert.Equal(0, confirmed);
		Settle();
		popup.Confirm();
		popup.Cancel();
		Assert.Equal(1, confirmed);
		Assert.Equal(0, cancelled);
	}

	// The name input rejects its own placeholder with a message; its OK button confirms another name.
	[Fact]
	public void NameInputRejectsThePlaceholder()
	{
		Start();
		PopupGUI popup = PopupGUI.instance;
		popup.ShowNameInputRequest();
		UILabel input = Field<UILabel>(popup, "inputRequestLabel");
		Assert.Equal("Your name", input.text);
		Settle();

		popup.ConfirmInput(input.text);
		Assert.True(Shown(popup, "inputRequestGameObject"));
		Assert.Contains(Field<UILabel[]>(TextGUI.instance, "labels"), delegate (UILabel l) { return l.gameObject.activeSelf && l.text == "Enter a name of your own"; });

		input.text = "Arthur";
		Click(Field<UILabel>(popup, "inputRequestConfirmLabel").transform.parent);
		Assert.Equal("Arthur", PPlayer.name);
		Settle();
		Assert.False(Shown(popup, "inputRequestGameObject"));
	}

	// A construction short of resources shows the shortage panel with what is missing and its gem
	// price; without the gems its confirm leads to the bank, with them it pays what is held.
	[Fact]
	public void ConstructionShortageIsBoughtForGemsOrLeadsToTheBank()
	{
		Start(gold: 150);
		PPlayer.resources[ResourceType.Wood] = 0;
		Barrack site = NewBarrack(0);
		GUIManager.instance.currentBuilding = site;
		GUIManager.instance.ConfirmConstruction();

		PopupGUI popup = PopupGUI.instance;
		Assert.True(Shown(popup, "resourceShortageGameObject"));
		Assert.False(popup.finishNowIsPending);
		int gems = Mathf.CeilToInt(GamePricing.resPrice(ResourceType.Gold, 50) + GamePricing.resPrice(ResourceType.Wood, 200));
		Assert.Equal("Buy {re}" + gems, Text(popup, "buyButtonLabel"));
		Assert.Equal("Buy the missing resources for " + gems + " " + GUIManager.BuildGemLabel(gems) + "?", Text(popup, "resourceShortageDescriptionLabel"));
		UILabel[] labels = Field<UILabel[]>(popup, "missingResourcesLabels");
		Assert.Equal("200", labels[0].text);
		Assert.Equal("50", labels[3].text);
		Assert.False(labels[1].gameObject.activeInHierarchy);

		Settle();
		popup.Confirm();
		StandIn.Run(0.5f);
		Assert.Equal("Not enough gems", Text(popup, "resourceShortageTitleLabel"));
		popup.Confirm();
		Assert.True(Shown(GUIManager.instance, "bankPanel"));
		Assert.Equal(150, PPlayer.resources[ResourceType.Gold]);

		PPlayer.resources[ResourceType.Gem] = gems;
		Settle();
		GUIManager.instance.ConfirmConstruction();
		Settle();
		popup.Confirm();
		Assert.Equal(0, PPlayer.resources[ResourceType.Gold]);
		Assert.Equal(0, PPlayer.resources[ResourceType.Wood]);
		Assert.Equal(0, PPlayer.resources[ResourceType.Gem]);
		Assert.True(site.pData.upgradeTimestamp > 0);
	}

	//----------------------------------
	// SCROLL MENU
	//----------------------------------

	// The scroll opens with the asked buttons (closing the paper dialog), its buttons call
	// their handlers, closing hides it and the fade panel goes off half a second later.
	[Fact]
	public void ScrollMenuShowsButtonsAndHides()
	{
		Start();
		ScrollMenu menu = ScrollMenu.instance;
		PaperMenu.instance.Show(false, true, false, true);
		List<string> calls = new List<string>();
		menu.Show(true, true, false, true, delegate () { calls.Add("prev"); }, delegate () { calls.Add("next"); }, delegate () { calls.Add("close"); });
		Assert.False(Shown(PaperMenu.instance, "paperPanel"));
		Assert.True(menu.ScrollMenuIsEnabled());
		Assert.True(Shown(menu, "fadePanel"));
		Assert.True(Shown(menu, "prevButton"));
		Assert.False(Shown(menu, "returnButton"));
		Assert.True(menu.titleLabel.gameObject.activeInHierarchy);
		Assert.True(Field<UIPanel>(menu, "scrollPanel").animation.IsPlaying("ScrollOpen"));

		menu.titleLabel.text = "Page {0}";
		menu.AddTitleData(3);
		Assert.Equal("Page 3", menu.titleLabel.text);
		menu.ShowPrevNext(false, true);
		Assert.False(Shown(menu, "prevButton"));

		Click(Field<UIButton>(menu, "nextButton"));
		Click(Field<UIButton>(menu, "closeButton"));
		Assert.Equal(new List<string> { "next", "close" }, calls);
		Assert.False(menu.ScrollMenuIsEnabled());
		Assert.True(Shown(menu, "fadePanel"));
		StandIn.Run(0.6f);
		Assert.False(Shown(menu, "fadePanel"));
	}

	//----------------------------------
	// MESSAGES
	//----------------------------------

	// A message is localized and coloured in the next slot and fades out after 2 s.
	[Fact]
	public void MessagesShowAndFadeOut()
	{
		Start();
		TextGUI text = TextGUI.instance;
		UILabel[] labels = Field<UILabel[]>(text, "labels");
		text.ShowMessage("gui_warning_nobarrackcapacity", TextGUI.Colors.Green);
		text.ShowMessage("gui_barrack_title_label", TextGUI.Colors.Purple, new object[] { 2 });
		Assert.Equal("The barrack is full", labels[0].text);
		Assert.Equal(new Color(0f, 1f, 0f), labels[0].color);
		Assert.Equal("Barrack 2", labels[1].text);
		Assert.Same(labels[1].transform, labels[1].transform.parent.GetChild(labels.Length - 1));

		StandIn.Run(1.5f);
		Assert.True(labels[0].gameObject.activeSelf);
		StandIn.Run(1f);
		Assert.False(labels[0].gameObject.activeSelf);
		Assert.False(labels[1].gameObject.activeSelf);
	}

	//----------------------------------
	// RESOURCE BARS
	//----------------------------------

	// A resource's bar tweens its number and bar to what the player holds (on Production's
	// tick, or at once from SpawnResourceParticles), pumping its icon.
	[Fact]
	public void ResourceBarFollowsTheResources()
	{
		Start(gold: 0);
		ResourceBar bar = Field<ResourceBar[]>(GUIManager.instance, "resourceBars")[(int)ResourceType.Gold - 1];
		UILabel label = Field<UILabel>(bar, "label");
		UI2DSprite icon = Field<UI2DSprite>(bar, "icon");
		Assert.Equal("0", label.text);

		Production.AddToPlayer(ResourceType.Gold, 300);
		GUIManager.instance.SpawnResourceParticles(Vector3.zero, 300, ResourceType.Gold, false);
		StandIn.Step();
		Assert.True(icon.transform.localScale.x > 1);
		Assert.InRange(int.Parse(label.text), 1, 299);
		StandIn.Run(5);
		Assert.Equal("300", label.text);
		Assert.Equal(1f, icon.transform.localScale.x);

		Production.AddToPlayer(ResourceType.Gold, 100);
		StandIn.Run(4);
		Assert.Equal("400", label.text);

		// The gold store grows while the bar tweens: the tween still ends, at the new share.
		Production.AddToPlayer(ResourceType.Gold, 100);
		GUIManager.instance.SpawnResourceParticles(Vector3.zero, 100, ResourceType.Gold, false);
		PStore store = PItem.GetAll<PStore>().Find(s => s.type == ResourceType.Gold);
		store.level++;
		GUIManager.instance.RefreshBuildingMenu();
		StandIn.Run(5);
		Assert.Equal("500", label.text);
		Assert.Equal(500f / (store.data as StorageData).capacity[store.level - 1], bar.progress.value, 3);
		Assert.Equal(1f, icon.transform.localScale.x);

		bar.SetLimit(1000);
		Assert.Equal(0.5f, bar.progress.value, 3);
		bar.InstantSet(200);
		Assert.Equal("200", label.text);
		Assert.Equal(0.2f, bar.progress.value, 3);
		bar.Reset(0);
		Assert.Equal(0f, bar.progress.value);

		// No limit and nothing held: the tween ends at once on an empty bar.
		PPlayer.resources[ResourceType.Gold] = 0;
		bar.SetLimit(0);
		bar.value = 0;
		StandIn.Run(0.5f);
		Assert.Equal(0f, bar.progress.value);
		Assert.Equal(1f, icon.transform.localScale.x);
	}

	//----------------------------------
	// FLOATING ELEMENTS
	//----------------------------------

	static List<T> Elements<T>() where T : FloatingElement
	{
		return new List<T>(FloatingGUI.instance.GetComponentsInChildren<T>(true));
	}

	// A number floats up, fades and goes back to its pool, which hands it out again.
	[Fact]
	public void FloatingNumberFadesBackToItsPool()
	{
		Start();
		FloatingGUI.instance.ShowNumber(25, Color.yellow, new Vector3(3, 0, 3));
		FloatingNumber number = Assert.Single(Elements<FloatingNumber>());
		UILabel label = number.GetComponentInChildren<UILabel>();
		Assert.Equal("25", label.text);
		StandIn.Step();
		Vector3 first = number.transform.position;
		StandIn.Run(0.2f);
		Assert.True(number.transform.position.y > first.y);

		StandIn.Run(0.5f);
		Assert.False(number.gameObject.activeSelf);
		FloatingGUI.instance.ShowNumber(7, Color.red, Vector3.zero);
		Assert.Same(number, Assert.Single(Elements<FloatingNumber>()));
		Assert.Equal("7", label.text);
	}

	// Warnings, titles, progress bars and notifications are bound to their object and go back
	// when their fade ends.
	[Fact]
	public void BoundElementsFadeBackToTheirPools()
	{
		Start();
		Barrack barrack = NewBarrack(2);
		FloatingGUI pools = FloatingGUI.instance;

		FloatingWarning warning = pools.ShowWarning("gui_warning_nobarrackcapacity", barrack);
		Assert.Same(warning, pools.ShowWarning("gui_warning_nobarrackcapacity", barrack));
		Assert.Equal("The barrack is full", Text(warning, "label"));
		warning.Deactivate();
		StandIn.Run(0.5f);
		Assert.False(warning.gameObject.activeSelf);

		FloatingBuildingTitle title = pools.ShowTitle(barrack);
		Assert.Equal("BARRACK", Text(title, "titleLabel"));
		Assert.Equal("Level 2", Text(title, "levelLabel"));
		StandIn.Run(0.5f);
		title.Hide();
		StandIn.Run(0.5f);
		Assert.False(title.gameObject.activeSelf);

		barrack.pData.upgradeTimestamp = Production.currentTimestamp + 90;
		FloatingProgress progress = pools.ShowProgress(barrack,
			delegate (PBuilding b) { return 120 - (float)(b.upgradeTimestamp - Production.currentTimestamp); },
			delegate (PBuilding b) { return 120; });
		StandIn.Step();
		Assert.Equal(0.25f, progress.GetComponent<UISlider>().value, 2);
		Assert.Equal("1m 30s", Text(progress, "label"));
		pools.HideProgress(barrack);
		StandIn.Run(0.5f);
		Assert.False(progress.gameObject.activeSelf);

		MonoBehaviour pressed = null;
		FloatingNotification note = pools.ShowNotification("!", barrack, delegate (MonoBehaviour mb) { pressed = mb; });
		Assert.Equal("!", note.GetComponentInChildren<UILabel>().text);
		note.OnClick();
		Assert.Same(barrack, pressed);
		StandIn.Run(0.5f);
		note.Deactivate();
		StandIn.Run(0.5f);
		Assert.False(note.gameObject.activeSelf);
		Assert.Same(note, pools.ShowNotification("?", barrack, null));
	}

	// A healthbar shows the damage dealer's health and goes back once faded; the pointer turns and
	// goes back; the construction menu over a building being placed pays for it or drops it.
	[Fact]
	public void HealthbarPointerAndConstructionMenu()
	{
		Start(gold: 1000);
		DamageDealer dd = new GameObject("Swordman").AddComponent<DamageDealer>();
		dd.dataID = (int)ID.Swordman;
		dd.Deserialize();
		dd.Damage(dd.HP / 4);
		Healthbar bar = Assert.Single(Elements<Healthbar>());
		Assert.Equal(0.75f, bar.GetComponent<UISlider>().value, 2);
		StandIn.Run(2.2f);
		Assert.False(bar.gameObject.activeSelf);
		dd.Damage(1);
		Assert.Same(bar, Assert.Single(Elements<Healthbar>()));
		Assert.True(bar.gameObject.activeSelf);

		FloatingPointer pointer = FloatingGUI.instance.ShowPointer(dd);
		pointer.TurnLeft();
		Assert.Equal(90f, pointer.sprite.transform.localEulerAngles.z, 1);
		FloatingGUI.instance.HidePointer(dd);
		Assert.False(pointer.gameObject.activeSelf);

		// A barrack's first level costs 200 gold and 200 wood.
		PPlayer.resources[ResourceType.Wood] = 200;
		Barrack site = NewBarrack(0);
		GUIManager.instance.currentBuilding = site;
		FloatingConstructionMenu menu = FloatingGUI.instance.ShowConstructionMenu(site);
		Click(menu.yButton);
		Assert.Equal(800, PPlayer.resources[ResourceType.Gold]);
		Assert.Equal(0, PPlayer.resources[ResourceType.Wood]);
		Assert.True(site.pData.upgradeTimestamp > 0);
		Assert.False(menu.gameObject.activeSelf);
		FloatingProgress progress = Assert.Single(Elements<FloatingProgress>());
		Assert.True(progress.gameObject.activeSelf);
		site.pData.upgradeTimestamp -= 1000;
		StandIn.Run(1.5f);
		Assert.Equal(1, site.pData.level);
		Assert.False(progress.gameObject.activeSelf);

		Barrack other = NewBarrack(0);
		PBuilding otherData = other.pData;
		GUIManager.instance.currentBuilding = other;
		menu = FloatingGUI.instance.ShowConstructionMenu(other);
		menu.Cancel();
		StandIn.Step();
		Assert.True(other == null);
		Assert.DoesNotContain(otherData, PItem.GetAll<PBuilding>());
	}

	//----------------------------------
	// UNIT LIST
	//----------------------------------

	// The unit list grows to 10 from its first item; a click on the first three reports its
	// unit type, others report nothing.
	[Fact]
	public void UnitListReportsTheClickedType()
	{
		Start();
		LSTUnits list = GUIManager.instance.GetComponentInChildren<LSTUnits>(true);
		list.gameObject.SetActive(true);
		Assert.Equal(10, list.numItems);

		List<UnitType> picked = new List<UnitType>();
		list.unitSelected = picked.Add;
		list.onItemClick(list.Items[1]);
		list.onItemClick(list.Items[0]);
		list.onItemClick(list.Items[2]);
		list.onItemClick(list.Items[5]);
		Assert.Equal(new List<UnitType> { UnitType.Crossbowman, UnitType.Swordman, UnitType.Ironclad }, picked);
	}
}
