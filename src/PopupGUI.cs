/*
 * Drives one modal popup window that switches between several panels: resource or time shortage,
 * settings, a character confirmation, name input, a unit amount picker and an artifact upgrade.
 * Each Show method fills that panel's localized labels and calls ShowPopup. ShowPopup activates
 * only that panel and plays the scale, alpha and fade tweens forward. The Show method also stores
 * the callbacks that Confirm, Cancel, ConfirmInput or UnitRangeConfirm will later run. Those
 * handlers ignore clicks until the alpha tween reaches 1 and then call HidePopup, which reverses
 * the tweens. When the scale tween is back at 0, PopupScaleTweenerCallback deactivates every panel
 * and the fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupGUI : MonoBehaviour
{
	public delegate void EventHandler();
	/// <summary>
	/// Returning true lets ConfirmInput close the popup and drop the handler; false keeps the popup
	/// open with the same handler for another try.
	/// </summary>
	public delegate bool InputEventHandler(string value);
	public delegate void RangeEventHandler(int amount);

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null while no popup object exists.
	/// </summary>
	public static PopupGUI instance;

	/// <summary>
	/// Run by Confirm while the popup is still fully visible, before HidePopup, then cleared.
	/// </summary>
	EventHandler onConfirm;
	/// <summary>
	/// Run by Confirm only after HidePopup has started the hide tweens; ShowUpgrade is the one
	/// method here that sets it, and Cancel clears it without calling it.
	/// </summary>
	EventHandler onPConfirm;
	/// <summary>
	/// Run by Cancel and then cleared; Confirm clears it without calling it.
	/// </summary>
	EventHandler onCancel;
	/// <summary>
	/// Called by UnitRangeConfirm with the chosen amount and not cleared afterwards.
	/// </summary>
	public RangeEventHandler onUnitRangeConfirm;
	public InputEventHandler onInputConfirm;
	
	[SerializeField]
	TweenScale popupScaleTweener;
	[SerializeField]
	TweenAlpha popupAlphaTweener;
	[SerializeField]
	TweenAlpha fadeAlphaTweener;

	[SerializeField]
	GameObject fadeGameObject;

	[SerializeField]
	GameObject resourceShortageGameObject;
	/// <summary>
	/// Filled pairwise with the labels by GUIManager.BuildResourceList from the missing-resource
	/// array, then laid out by missingResourcesGrid.
	/// </summary>
	[SerializeField]
	UI2DSprite[] missingResourcesIcons;
	[SerializeField]
	UILabel[] missingResourcesLabels;
	[SerializeField]
	UIGrid missingResourcesGrid;
	[SerializeField]
	UILabel buyButtonLabel;
	[SerializeField]
	UILabel resourceShortageDescriptionLabel;
	[SerializeField]
	UILabel resourceShortageTitleLabel;

	[SerializeField]
	GameObject settingsGameObject;
	[SerializeField]
	UI2DSprite sfxButtonSprite;
	[SerializeField]
	UI2DSprite musicButtonSprite;
	[SerializeField]
	UILabel sfxButtonLabel;
	[SerializeField]
	UILabel musicButtonLabel;
	[SerializeField]
	Sprite offSprite;
	[SerializeField]
	Sprite onSprite;

	[SerializeField]
	GameObject characterConfirmGameObject;
	[SerializeField]
	Sprite[] characters;
	[SerializeField]
	UILabel characterConfirmConfirmLabel;
	[SerializeField]
	UILabel characterConfirmCancelLabel;
	[SerializeField]
	UILabel characterConfirmDescriptionLabel;
	[SerializeField]
	UI2DSprite characterConfirmCharacterSprite;

	[SerializeField]
	GameObject inputRequestGameObject;
	[SerializeField]
	UILabel inputRequestLabel;
	[SerializeField]
	UILabel inputRequestConfirmLabel;
	[SerializeField]
	UILabel inputRequestTitleLabel;
	[SerializeField]
	UILabel inputRequestDescriptionLabel;

	[SerializeField]
	GameObject unitRangeGameObject;
	[SerializeField]
	UILabel unitRangeTitleLabel;
	[SerializeField]
	UILabel unitRangeDescriptionLabel;
	[SerializeField]
	UILabel unitRangeButtonLabel;
	[SerializeField]
	UnitIcon unitRangeUnitIcon;
	[SerializeField]
	UI2DSprite unitRangeTopSprite;
	[SerializeField]
	UI2DSprite unitRangeButtonSprite;
	[SerializeField]
	Sprite redTop;
	[SerializeField]
	Sprite greenTop;
	[SerializeField]
	Sprite redButton;
	[SerializeField]
	Sprite greenButton;
	/// <summary>
	/// Picker state set by ShowUnitHireRange or ShowUnitDismissRange and read by UnitRangeMinus,
	/// UnitRangePlus and UnitRangeConfirm.
	/// </summary>
	CityMeleeData unitRangeCityMeleeData;
	int unitRangeCurrentAmount;
	int unitRangeMin;
	int unitRangeMax;
	/// <summary>
	/// Amount format passed to SetUnitIcon: a green plus form for hiring, a red minus form for
	/// dismissing, using NGUI colour tags.
	/// </summary>
	string format;
	RangeEventHandler onUnitRangeAmountChanged;

	[SerializeField]
	GameObject upgradeGameObject;
	[SerializeField]
	UILabel upgradeButtonLabel;
	[SerializeField]
	UILabel upgradeTitleLabel;
	[SerializeField]
	UILabel upgradeDescriptionLabel;
	[SerializeField]
	UILabel upgradeIconLabel;
	[SerializeField]
	UI2DSprite upgradeIcon;
	[SerializeField]
	UI2DSprite upgradeBigIcon;
	[SerializeField]
	StatProgress upgradeStat;

	/// <summary>
	/// Registers the singleton and turns off all panels and the fade before any popup can be shown.
	/// </summary>
	void Awake()
	{
		instance = this;
		HidePopupInstant();
	}

	void Start()
	{
		InitializeSettings();
	}

	void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// Re-localizes the two settings labels from the on/off keys that SetButtonState last stored,
	/// so their text follows a language change.
	/// </summary>
	void OnLocalize()
	{
		sfxButtonLabel.Localize();
		musicButtonLabel.Localize();
	}
	#region ResourceShortage
	/// <summary>
	/// Shows the shortage panel with the missing-resource grid visible. The description is a
	/// localized format string; with buyPrice 5, {0} becomes 5 and {1} becomes
	/// GUIManager.BuildGemLabel(5). The buy button receives the gem icon as {0} and the price as
	/// {1}.
	/// </summary>
	public void ShowResourceShortage(int buyPrice = 1, int[] missingResources = null, EventHandler confirmFunc = null, EventHandler cancelFunc = null)
	{
		NGUITools.SetActive(missingResourcesGrid.transform.parent.gameObject, true);
		
		resourceShortageTitleLabel.localize.key = "gui_resourceshortage_title_res";
		resourceShortageTitleLabel.Localize();
		
		resourceShortageDescriptionLabel.localize.key = "gui_resourceshortage_description_res";
		resourceShortageDescriptionLabel.Localize();
		resourceShortageDescriptionLabel.text = string.Format(resourceShortageDescriptionLabel.text, buyPrice, GUIManager.BuildGemLabel(buyPrice));
		// The description sits at y 42 when the grid is shown and at y 22 in the layouts without
		// the grid.
		resourceShortageDescriptionLabel.transform.localPosition = new Vector3(0f, 42f);
		
		buyButtonLabel.localize.key = "gui_resourceshortage_button_buy";
		buyButtonLabel.Localize();
		buyButtonLabel.text = string.Format(buyButtonLabel.text, GUIManager.resourcesIcons[ResourceType.Gem], buyPrice);

		ShowPopup(resourceShortageGameObject);

		onCancel = cancelFunc;
		onConfirm = confirmFunc;
		onPConfirm = null;

		// Runs after ShowPopup has activated the panel and the grid's parent.
		GUIManager.BuildResourceList(missingResources, missingResourcesIcons, missingResourcesLabels, missingResourcesGrid);
	}

	/// <summary>
	/// True while the shortage panel is active with its grid hidden, the layout left by
	/// ShowTimeShortage, ShowShopTransition and ShowUpdateMenu.
	/// </summary>
	public bool finishNowIsPending {
		get {
			return resourceShortageGameObject.activeInHierarchy && !missingResourcesGrid.transform.parent.gameObject.activeInHierarchy;
		}
	}

	/// <summary>
	/// Time-only variant: the resource grid is hidden and prevProduction picks the alternative
	/// description key; price formatting matches ShowResourceShortage.
	/// </summary>
	public void ShowTimeShortage(int buyPrice = 1, EventHandler confirmFunc = null, EventHandler cancelFunc = null, bool prevProduction = false)
	{
		NGUITools.SetActive(missingResourcesGrid.transform.parent.gameObject, false);
		
		resourceShortageTitleLabel.localize.key = "gui_resourceshortage_title_time";
		resourceShortageTitleLabel.Localize();
		
		resourceShortageDescriptionLabel.localize.key = prevProduction ? "gui_resourceshortage_description_prevtime" : "gui_resourceshortage_description_time";
		resourceShortageDescriptionLabel.Localize();
		resourceShortageDescriptionLabel.text = string.Format(resourceShortageDescriptionLabel.text, buyPrice, GUIManager.BuildGemLabel(buyPrice));
		resourceShortageDescriptionLabel.transform.localPosition = new Vector3(0f, 22f);
		
		buyButtonLabel.localize.key = "gui_resourceshortage_button_finish";
		buyButtonLabel.Localize();
		buyButtonLabel.text = string.Format(buyButtonLabel.text, GUIManager.resourcesIcons[ResourceType.Gem], buyPrice);
		
		ShowPopup(resourceShortageGameObject);
		
		onCancel = cancelFunc;
		onConfirm = confirmFunc;
		onPConfirm = null;
	}

	/// <summary>
	/// Same layout and buy button as ShowResourceShortage; only the description key differs.
	/// </summary>
	public void ShowResourceAndTimeShortage(int buyPrice = 1, int[] missingResources = null, EventHandler confirmFunc = null, EventHandler cancelFunc = null)
	{
		NGUITools.SetActive(missingResourcesGrid.transform.parent.gameObject, true);
		
		resourceShortageTitleLabel.localize.key = "gui_resourceshortage_title_res";
		resourceShortageTitleLabel.Localize();
		
		resourceShortageDescriptionLabel.localize.key = "gui_resourceshortage_description_resandtime";
		resourceShortageDescriptionLabel.Localize();
		resourceShortageDescriptionLabel.text = string.Format(resourceShortageDescriptionLabel.text, buyPrice, GUIManager.BuildGemLabel(buyPrice));
		resourceShortageDescriptionLabel.transform.localPosition = new Vector3(0f, 42f);
		
		buyButtonLabel.localize.key = "gui_resourceshortage_button_buy";
		buyButtonLabel.Localize();
		buyButtonLabel.text = string.Format(buyButtonLabel.text, GUIManager.resourcesIcons[ResourceType.Gem], buyPrice);
		
		ShowPopup(resourceShortageGameObject);
		
		onCancel = cancelFunc;
		onConfirm = confirmFunc;
		onPConfirm = null;

		GUIManager.BuildResourceList(missingResources, missingResourcesIcons, missingResourcesLabels, missingResourcesGrid);
	}

	public void ShowShopTransition()
	{
		StartCoroutine(ShowShopTransitionRoutine());
	}

	/// <summary>
	/// Everything after the 0.2 second wait runs on a later frame. If this routine is started from
	/// a Confirm or Cancel callback, the HidePopup that those methods call afterwards has therefore
	/// already run before ShowPopup plays the tweens forward again.
	/// </summary>
	IEnumerator ShowShopTransitionRoutine()
	{
		yield return new WaitForSeconds(0.2f);

		NGUITools.SetActive(missingResourcesGrid.transform.parent.gameObject, false);

		resourceShortageTitleLabel.localize.key = "gui_banktransition_title";
		resourceShortageTitleLabel.Localize();

		resourceShortageDescriptionLabel.localize.key = "gui_banktransition_description";
		resourceShortageDescriptionLabel.Localize();
		resourceShortageDescriptionLabel.transform.localPosition = new Vector3(0f, 22f);

		buyButtonLabel.localize.key = "gui_banktransition_button";
		buyButtonLabel.Localize();

		ShowPopup(resourceShortageGameObject);

		// Confirm opens the bank menu through GUIManager; Cancel only closes the popup.
		onCancel = null;
		onConfirm = GUIManager.instance.ShowBankMenu;
		onPConfirm = null;
	}

	/// <summary>
	/// Reuses the shortage panel with the grid hidden as a text-only prompt; the parameters shadow
	/// the fields, which is why the assignments use this.
	/// </summary>
	public void ShowUpdateMenu(EventHandler onConfirm, EventHandler onCancel)
	{
		NGUITools.SetActive(missingResourcesGrid.transform.parent.gameObject, false);

		resourceShortageTitleLabel.localize.key = "gui_update_title";
		resourceShortageTitleLabel.Localize();

		resourceShortageDescriptionLabel.localize.key = "gui_update_description";
		resourceShortageDescriptionLabel.Localize();
		resourceShortageDescriptionLabel.transform.localPosition = new Vector3(0f, 22f);

		buyButtonLabel.localize.key = "gui_update_button";
		buyButtonLabel.Localize();

		ShowPopup(resourceShortageGameObject);

		this.onCancel = onCancel;
		this.onConfirm = onConfirm;
	}
	#endregion

	#region Settings

	/// <summary>
	/// Missing keys are seeded first: the language falls back to the first known language, and both
	/// sound flags default to 1 (on). Any stored value other than 1 is then read as off and pushed
	/// to SoundManager and to the two settings buttons.
	/// </summary>
	void InitializeSettings()
	{
		if (!PlayerPrefs.HasKey("Language"))
		{
			Localization.language = Localization.knownLanguages[0];
		}

		if (!PlayerPrefs.HasKey("SFX"))
		{
			PlayerPrefs.SetInt("SFX", 1);
		}
		if (!PlayerPrefs.HasKey("Music"))
		{
			PlayerPrefs.SetInt("Music", 1);
		}

		bool sfxState = PlayerPrefs.GetInt("SFX") == 1;
		bool musicState = PlayerPrefs.GetInt("Music") == 1;
		SoundManager.SetSFX(sfxState);
		SoundManager.SetMusic(musicState);

		SetButtonState(ref sfxButtonLabel, ref sfxButtonSprite, sfxState);
		SetButtonState(ref musicButtonLabel, ref musicButtonSprite, musicState);
	}

	/// <summary>
	/// Both callbacks are cleared, so Confirm or Cancel on the settings panel only closes it.
	/// </summary>
	public void ShowSettings()
	{
		ShowPopup(settingsGameObject);

		onCancel = onConfirm = null;
		onPConfirm = null;
	}

	/// <summary>
	/// SoundManager.ToggleSFX returns the new state, which is stored as 1 or 0 and written out at
	/// once with PlayerPrefs.Save before the button is redrawn.
	/// </summary>
	public void ToggleSFX()
	{
		bool state = SoundManager.ToggleSFX();
		PlayerPrefs.SetInt("SFX", state ? 1 : 0);
		PlayerPrefs.Save();
		SetButtonState(ref sfxButtonLabel, ref sfxButtonSprite, state);
	}

	/// <summary>
	/// Same flow as ToggleSFX, applied to the music flag.
	/// </summary>
	public void ToggleMusic()
	{
		bool state = SoundManager.ToggleMusic();
		PlayerPrefs.SetInt("Music", state ? 1 : 0);
		PlayerPrefs.Save();
		SetButtonState(ref musicButtonLabel, ref musicButtonSprite, state);
	}

	/// <summary>
	/// Sets the label's localization key rather than only its text, so that OnLocalize can
	/// re-localize it later; the sprite switches between onSprite and offSprite.
	/// </summary>
	void SetButtonState(ref UILabel buttonLabel, ref UI2DSprite buttonSprite, bool enabled)
	{
		buttonLabel.localize.key = enabled ? "gui_settings_on" : "gui_settings_off";
		buttonLabel.Localize();
		buttonSprite.sprite2D = enabled ? onSprite : offSprite;
	}

	#endregion
	#region CharacterConfirm

	/// <summary>
	/// Does nothing while the name input panel is active, so that request is never replaced.
	/// Otherwise it shows the first character sprite with the confirm button visible.
	/// </summary>
	public void ShowReturnToTownConfirm(EventHandler onConfirm, EventHandler onCancel)
	{
		if (inputRequestGameObject.activeInHierarchy) {
			return;
		}
		characterConfirmConfirmLabel.localize.key = "gui_townreturnconfirm_confirm";
		characterConfirmConfirmLabel.Localize();

		characterConfirmCancelLabel.localize.key = "gui_townreturnconfirm_cancel";
		characterConfirmCancelLabel.Localize();

		characterConfirmDescriptionLabel.localize.key = "gui_townreturnconfirm_description";
		characterConfirmDescriptionLabel.Localize();

		NGUITools.SetActive(characterConfirmConfirmLabel.cachedTransform.parent.gameObject, true);
		GUIManager.SwitchSides(characterConfirmConfirmLabel.cachedTransform.parent, characterConfirmCancelLabel.cachedTransform.parent);

		characterConfirmCharacterSprite.sprite2D = characters[0];
		// The size is the sprite's half-extents times 175; extents of 2 by 3 give a 350 by 525
		// widget.
		characterConfirmCharacterSprite.width = (int)(characters[0].bounds.extents.x*175);
		characterConfirmCharacterSprite.height = (int)(characters[0].bounds.extents.y*175);
		Vector3 characterPosition = characterConfirmCharacterSprite.cachedTransform.localPosition;
		characterPosition.x = 60;
		characterPosition.y = -330;
		characterConfirmCharacterSprite.cachedTransform.localPosition = characterPosition;
 
		ShowPopup(characterConfirmGameObject);

		this.onConfirm = onConfirm;
		onPConfirm = null;
		this.onCancel = onCancel;
	}
	/// <summary>
	/// When active is false, the confirm button is hidden and the wait description is shown,
	/// leaving Cancel as the only way out. The SwitchSides argument order flips with active, and
	/// the inactive order matches ShowReturnToTownConfirm.
	/// </summary>
	public void ShowDefenseConfirm(EventHandler onConfirm, EventHandler onCancel, bool active)
	{
		characterConfirmConfirmLabel.localize.key = "gui_towndefense_confirm";
		characterConfirmConfirmLabel.Localize();

		characterConfirmCancelLabel.localize.key = "gui_towndefense_cancel";
		characterConfirmCancelLabel.Localize();

		characterConfirmDescriptionLabel.localize.key = active ? "gui_towndefense_description" : "gui_towndefense_wait";
		characterConfirmDescriptionLabel.Localize();

		NGUITools.SetActive(characterConfirmConfirmLabel.cachedTransform.parent.gameObject, active);
		if (active)
		{
			GUIManager.SwitchSides(characterConfirmCancelLabel.cachedTransform.parent, characterConfirmConfirmLabel.cachedTransform.parent);
		}
		else
		{
			GUIManager.SwitchSides(characterConfirmConfirmLabel.cachedTransform.parent, characterConfirmCancelLabel.cachedTransform.parent);
		}

		// Second character sprite, sized the same way as the first but placed at (180, -500).
		characterConfirmCharacterSprite.sprite2D = characters[1];
		characterConfirmCharacterSprite.width = (int)(characters[1].bounds.extents.x*175);
		characterConfirmCharacterSprite.height = (int)(characters[1].bounds.extents.y*175);
		Vector3 characterPosition = characterConfirmCharacterSprite.cachedTransform.localPosition;
		characterPosition.x = 180;
		characterPosition.y = -500;
		characterConfirmCharacterSprite.cachedTransform.localPosition = characterPosition;
 
		ShowPopup(characterConfirmGameObject);

		this.onConfirm = onConfirm;
		onPConfirm = null;
		this.onCancel = onCancel;
	}

	#endregion

	#region InputRequest

	/// <summary>
	/// Only onInputConfirm is set here. The input label starts with the localized default text,
	/// which NameInputConfirmLogic refuses as a name.
	/// </summary>
	public void ShowNameInputRequest()
	{
		inputRequestLabel.localize.key = "gui_nameinput_default";
		inputRequestLabel.Localize();

		inputRequestConfirmLabel.localize.key = "gui_nameinput_button";
		inputRequestConfirmLabel.Localize();

		inputRequestTitleLabel.localize.key = "gui_nameinput_label";
		inputRequestTitleLabel.Localize();

		inputRequestDescriptionLabel.localize.key = "gui_nameinput_description";
		inputRequestDescriptionLabel.Localize();

		ShowPopup(inputRequestGameObject);

		onInputConfirm = NameInputConfirmLogic;
		onPConfirm = null;
	}

	/// <summary>
	/// A value equal to the localized default prompt gets a red warning and returns false, so the
	/// popup stays open. Any other value is stored as the player's name.
	/// </summary>
	bool NameInputConfirmLogic(string value)
	{
		if (value.Equals(Localization.Get("gui_nameinput_default"))){
			TextGUI.instance.ShowMessage("gui_warning_nameinputerror", TextGUI.Colors.Red);
			return false;
		}
		else{
			PPlayer.name = value;
			return true;
		}
	}

	#endregion	

	#region UnitRange

	/// <summary>
	/// Hire mode uses green sprites, a lower bound of 1 and an upper bound of maxRange. It starts
	/// at currentAmount, which is not clamped until the first plus or minus press. The button shows
	/// the localized text, a space, the {re} token and gemPrice; with gemPrice 3 the suffix is
	/// {re}3.
	/// </summary>
	public void ShowUnitHireRange(CityMeleeData ud, RangeEventHandler onConfirmFunc, int maxRange = 5, int gemPrice = 1, int currentAmount = 1, RangeEventHandler onAmountChangedFunc = null)
	{
		onUnitRangeAmountChanged = onAmountChangedFunc;
		onUnitRangeConfirm = onConfirmFunc;
		onPConfirm = null;

		unitRangeCityMeleeData = ud;

		unitRangeTopSprite.sprite2D = greenTop;
		// The chained assignment puts the green sprite on both the sprite and the UIButton's
		// normal state.
		unitRangeButtonSprite.sprite2D = unitRangeButtonSprite.cachedGameObject.GetComponent<UIButton>().normalSprite2D = greenButton;

		unitRangeTitleLabel.localize.key = "gui_popuphiring_title";
		unitRangeTitleLabel.Localize();

		unitRangeDescriptionLabel.localize.key = "gui_popuphiring_description";
		unitRangeDescriptionLabel.Localize();

		unitRangeButtonLabel.localize.key = "gui_popuphiring_button";
		unitRangeButtonLabel.Localize();
		unitRangeButtonLabel.text = string.Format("{0} {1}{2}", unitRangeButtonLabel.text, "{re}", gemPrice);

		unitRangeMin = 1;
		unitRangeCurrentAmount = currentAmount;
		unitRangeMax = maxRange;
		format = "[00FF00]+{0}";

		unitRangeUnitIcon.SetUnitIcon(0, unitRangeCurrentAmount, ud.activIcon, ud, null, null, false, true, format);

		ShowPopup(unitRangeGameObject);
	}

	/// <summary>
	/// Dismiss mode uses red sprites, resets the amount to 1 and allows 1 to maxRange; the button
	/// text carries no price.
	/// </summary>
	public void ShowUnitDismissRange(CityMeleeData ud, RangeEventHandler onConfirmFunc, int maxRange = 5, RangeEventHandler onAmountChangedFunc = null)
	{
		onUnitRangeAmountChanged = onAmountChangedFunc;
		onUnitRangeConfirm = onConfirmFunc;

		unitRangeCityMeleeData = ud;

		unitRangeTopSprite.sprite2D = redTop;
		unitRangeButtonSprite.sprite2D = unitRangeButtonSprite.cachedGameObject.GetComponent<UIButton>().normalSprite2D = redButton;

		unitRangeTitleLabel.localize.key = "gui_popupdismiss_title";
		unitRangeTitleLabel.Localize();

		unitRangeDescriptionLabel.localize.key = "gui_popupdismiss_description";
		unitRangeDescriptionLabel.Localize();

		unitRangeButtonLabel.localize.key = "gui_popupdismiss_button";
		unitRangeButtonLabel.Localize();

		unitRangeMin = unitRangeCurrentAmount = 1;
		unitRangeMax = maxRange;
		format = "[FF0000]-{0}";

		unitRangeUnitIcon.SetUnitIcon(0, unitRangeCurrentAmount, ud.activIcon, ud, null, null, false, true, format);

		ShowPopup(unitRangeGameObject);
	}

	/// <summary>
	/// Steps down by one within the bounds and redraws the icon. The change callback fires even
	/// when the clamp leaves the amount unchanged, for example at 1.
	/// </summary>
	public void UnitRangeMinus()
	{
		unitRangeCurrentAmount = Mathf.Clamp(unitRangeCurrentAmount-1, unitRangeMin, unitRangeMax);

		unitRangeUnitIcon.SetUnitIcon(0, unitRangeCurrentAmount, unitRangeCityMeleeData.activIcon, unitRangeCityMeleeData, null, null, false, true, format);

		if (onUnitRangeAmountChanged != null){
			onUnitRangeAmountChanged(unitRangeCurrentAmount);
		}
	}

	/// <summary>
	/// With a maximum of 5 and an amount of 5, Clamp(6, 1, 5) keeps 5; the icon is still redrawn
	/// and the callback still receives 5.
	/// </summary>
	public void UnitRangePlus()
	{
		unitRangeCurrentAmount = Mathf.Clamp(unitRangeCurrentAmount+1, unitRangeMin, unitRangeMax);
				
		unitRangeUnitIcon.SetUnitIcon(0, unitRangeCurrentAmount, unitRangeCityMeleeData.activIcon, unitRangeCityMeleeData, null, null, false, true, format);

		if (onUnitRangeAmountChanged != null){
			onUnitRangeAmountChanged(unitRangeCurrentAmount);
		}
	}

	public void UnitRangeConfirm()
	{
		// Если окно попапа не в фиксированном состоянии - ничего не делаем
		if (popupAlphaTweener.value < 1)
			return;

		// Reports the current amount through onUnitRangeConfirm; onConfirm, onPConfirm and
		// onCancel are not touched here.
		if (onUnitRangeConfirm != null){
			onUnitRangeConfirm(unitRangeCurrentAmount);
		}

		HidePopup();
	}

	#endregion

	#region Upgrade

	/// <summary>
	/// Stores onConfirmFunc as onPConfirm, so Confirm calls it after HidePopup. The title format
	/// gets the class name for art.level as {0}, the artifact name as {1} and an empty {2}. An
	/// essensePrice of -1 switches the button to the OK key; any other price fills {0} with the
	/// {es} token and {1} with the price.
	/// </summary>
	public void ShowUpgrade(ArtData ad, PArt art, EventHandler onConfirmFunc, int essensePrice)
	{
		onPConfirm = onConfirmFunc;
		
		upgradeTitleLabel.localize.key = "gui_artifactupgrade_title";
		upgradeTitleLabel.Localize();
		
		string artclass = Localization.Get("artclass_"+art.level);
		string artname = Localization.Get((ID)ad.ID+"_Name");
		
		upgradeTitleLabel.text = string.Format(upgradeTitleLabel.text, artclass, artname, string.Empty);
		
		upgradeDescriptionLabel.localize.key = (ID)ad.ID+"_Description";
		upgradeDescriptionLabel.Localize();
		
		// The routine waits one frame, so the stat bar is filled after ShowPopup below has
		// activated the upgrade panel.
		StartCoroutine(UpgradeStatRoutine(ad,art));
		
		if (essensePrice != -1){
			upgradeButtonLabel.localize.key = "gui_artifactupgrade_button";
			upgradeButtonLabel.Localize();
			upgradeButtonLabel.text = string.Format(upgradeButtonLabel.text, "{es}", essensePrice);
		}
		else{
			upgradeButtonLabel.localize.key = "OK";
			upgradeButtonLabel.Localize();
		}
		
		ShowPopup(upgradeGameObject);
		
		// Grade 0 shows no label and grade 3 shows +3; both icons use the sprite for the current
		// level.
		upgradeIconLabel.text = art.grade == 0 ? string.Empty : "+"+art.grade;
		upgradeBigIcon.sprite2D = upgradeIcon.sprite2D = ad.icon[art.level];
	}

	IEnumerator UpgradeStatRoutine(ArtData ad,PArt art)
	{
		yield return null;
		print("статы в прогресс баре");
		// The bar's maximum is twice the base value at this level, for example 80 for a base of
		// 40.
		int max = ad.value[art.level] * 2;
		int cur = CrystalCraft.currentValue(ad, art);
		int next = CrystalCraft.upgradedValue(ad, art);
		// Effect sprites are indexed from Crystal_Health (130), so an artifact ID of 135 uses index 5.
		// IDs below 130 are out of range.
		upgradeStat.Set(GUIManager.instance.artEffectSprites[ad.ID - (int)ID.Crystal_Health], 
		                string.Empty,
		                cur, next, max, Localization.Get("gui_" + (ID)ad.ID + "_upgrade"),
		                true);		
	}

	#endregion

	/// <summary>
	/// Activates only the given panel and turns off the other five, so at most one panel is
	/// visible. It then turns the fade on and plays all three tweens forward.
	/// </summary>
	void ShowPopup(GameObject popupGameObject)
	{
		NGUITools.SetActive(resourceShortageGameObject, resourceShortageGameObject == popupGameObject);
		NGUITools.SetActive(upgradeGameObject, upgradeGameObject == popupGameObject);
		NGUITools.SetActive(settingsGameObject, settingsGameObject == popupGameObject);
		NGUITools.SetActive(characterConfirmGameObject, characterConfirmGameObject == popupGameObject);
		NGUITools.SetActive(inputRequestGameObject, inputRequestGameObject == popupGameObject);
		NGUITools.SetActive(unitRangeGameObject, unitRangeGameObject == popupGameObject);

		NGUITools.SetActive(fadeGameObject, true);
		popupScaleTweener.PlayForward();
		popupAlphaTweener.PlayForward();
		fadeAlphaTweener.PlayForward();
	}

	/// <summary>
	/// Only reverses the tweens; the panels stay active until PopupScaleTweenerCallback sees the
	/// scale reach 0.
	/// </summary>
	public void HidePopup()
	{
		popupScaleTweener.PlayReverse();
		popupAlphaTweener.PlayReverse();
		fadeAlphaTweener.PlayReverse();
	}

	/// <summary>
	/// Called from Awake and at the end of the hide animation; turns off all six panels and the
	/// fade.
	/// </summary>
	void HidePopupInstant()
	{
		NGUITools.SetActive(unitRangeGameObject, false);
		NGUITools.SetActive(upgradeGameObject, false);
		NGUITools.SetActive(resourceShortageGameObject, false);
		NGUITools.SetActive(settingsGameObject, false);
		NGUITools.SetActive(characterConfirmGameObject, false);
		NGUITools.SetActive(inputRequestGameObject, false);
		NGUITools.SetActive(fadeGameObject, false);
	}

	/// <summary>
	/// At a scale value of 0 or below, the hide animation has finished and everything is
	/// deactivated.
	/// </summary>
	public void PopupScaleTweenerCallback(float value)
	{
		if (value <= 0f)
		{
			HidePopupInstant();
		}
	}

	public void ConfirmInput(string value)
	{
		// Если окно попапа не в фиксированном состоянии - ничего не делаем
		if (popupAlphaTweener.value < 1)
			return;

		// With no handler the popup simply closes. With a handler, the popup closes and the
		// handler is cleared only when the handler returns true.
		if (onInputConfirm != null){
			if (onInputConfirm(value)){
				HidePopup();
				onInputConfirm = null;
			}
		}
		else{
			HidePopup();
		}
	}

	public void Confirm()
	{
		// Если окно попапа не в фиксированном состоянии - ничего не делаем
		if (popupAlphaTweener.value < 1)
			return;

		// onConfirm runs before HidePopup and onPConfirm after it, each cleared once it has run;
		// onCancel is dropped so that a later Cancel cannot call it.
		if (onConfirm != null){
			onConfirm();
			onConfirm = null;
		}

		HidePopup();

		if (onPConfirm!=null){
			onPConfirm();
			onPConfirm = null;
		}

		onCancel = null;
	}

	public void Cancel()
	{
		// Если окно попапа не в фиксированном состоянии - ничего не делаем
		if (popupAlphaTweener.value < 1)
			return;

		if (onCancel != null){
			onCancel();
			onCancel = null;
		}

		// The confirm callbacks are cleared without being called.
		onPConfirm = null;
		onConfirm = null;

		HidePopup();
	}
}
