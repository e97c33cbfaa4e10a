using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The view: the GUI prefab Static spawns (GUIManager with its camera, resource bars, panels, the
/// scroll and paper menus, messages, popups and windows) and the pools prefab of the floating
/// elements, built from GameObjects as the scene assets would hold them. Art is blank
/// placeholder sprites.
/// </summary>
public static partial class GUIView
{
	// Resource bars shown by the GUI, by ResourceType (index i of the bar array is type i+1).
	static readonly ResourceType[] barTypes =
	{
		ResourceType.Wood, ResourceType.Stone, ResourceType.Iron, ResourceType.Gold, ResourceType.Gem,
		ResourceType.Token, ResourceType.Essence, ResourceType.Shard
	};

	const int pvpSlots = 22;
	const int crystalKinds = 4; // Crystal_Health (130) to Crystal_Blood (133)
	const int barrackCount = 3; // the most barracks a castle allows

	public static GameObject BuildGUIPrefab()
	{
		return StandIn.Prefab("GUI", delegate (GameObject root)
		{
			GUIManager manager = root.AddComponent<GUIManager>();

			Camera camera = Add<Camera>(root, "Camera");
			camera.orthographic = true;
			camera.orthographicSize = 1;
			Set(manager, "uiCamera", camera);

			Sprite[] resourceSprites = Arts(10);
			Set(manager, "resourcesSprites", resourceSprites);
			Set(manager, "resourceBars", BuildResourceBars(root, resourceSprites));
			BuildPanels(root, manager);
			manager.artEffectSprites = Arts(crystalKinds);
			manager.barracksButtons = Arts(barrackCount);

			BuildScrollMenu(root);
			BuildPaperMenu(root);
			BuildTextGUI(root);
			BuildPopup(root);

			BuildBarrackWindow(root);
			BuildHeroWindow(root);
			BuildArtshopWindow(root);
			BuildInfoWindow(root);

			BuildUnitList(root);
			BuildBuildingSelection(root);
		});
	}

	//----------------------------------
	// GUIMANAGER'S PARTS
	//----------------------------------

	static ResourceBar[] BuildResourceBars(GameObject root, Sprite[] sprites)
	{
		GameObject holder = Child(root, "Resources");
		ResourceBar[] bars = new ResourceBar[10];
		foreach (ResourceType type in barTypes)
		{
			int i = (int)type - 1;
			ResourceBar bar = Add<ResourceBar>(holder, type.ToString());
			bar.transform.localPosition = new Vector3(-500 + 130 * System.Array.IndexOf(barTypes, type), 320);
			UIProgressBar progress = bar.GetComponent<UIProgressBar>();
			progress.foregroundWidget = Picture(bar.gameObject, "Foreground");
			bar.progress = progress;
			Set(bar, "icon", Picture(bar.gameObject, "Icon", sprites[i]));
			Set(bar, "label", Label(bar.gameObject, "Amount"));
			bars[i] = bar;
		}
		return bars;
	}

	static void BuildPanels(GameObject root, GUIManager manager)
	{
		Set(manager, "episodeMapPanel", Add<UIPanel>(root, "EpisodeMap").gameObject);

		UIPanel bank = Add<UIPanel>(root, "Bank");
		Label(bank.gameObject, "Title", "gui_bank_title");
		Set(manager, "bankPanel", bank.gameObject);

		UIPanel combat = Add<UIPanel>(root, "Combat");
		UIButton attack = Button(combat.gameObject, "Attack", manager, "AttackConfirm");
		Label(attack.gameObject, "Label", "gui_combat_attack");
		Set(manager, "combatPanel", combat.gameObject);
		Set(manager, "attackButton", attack.gameObject);

		GameObject pvp = Child(root, "PvP");
		UILabel[] labels = new UILabel[pvpSlots];
		for (int i = 0; i < pvpSlots; i++)
			labels[i] = Label(pvp, "Island" + i);
		Set(manager, "pvpLabels", labels);
	}

	//----------------------------------
	// SCROLL AND PAPER MENUS
	//----------------------------------

	static void BuildScrollMenu(GameObject root)
	{
		ScrollMenu menu = Add<ScrollMenu>(root, "Scroll");
		UIPanel fade = Add<UIPanel>(menu.gameObject, "Fade");
		Clips(fade.gameObject, 0.3f, "FadeOut");
		UIPanel paper = Add<UIPanel>(menu.gameObject, "Paper");
		Clips(paper.gameObject, 0.5f, "ScrollOpen");
		Set(menu, "fadePanel", fade);
		Set(menu, "scrollPanel", paper);
		menu.titleLabel = MenuParts(menu, paper.gameObject);
	}

	static void BuildPaperMenu(GameObject root)
	{
		PaperMenu menu = Add<PaperMenu>(root, "PaperDialog");
		UIPanel fade = Add<UIPanel>(menu.gameObject, "Fade");
		UIPanel paper = Add<UIPanel>(menu.gameObject, "Paper");
		Set(menu, "fadePanel", fade);
		Set(menu, "paperPanel", paper);
		menu.titleLabel = MenuParts(menu, paper.gameObject);
	}

	/// <summary>
	/// The menu's prev, next, close and return buttons (a click calls its PrevButton, NextButton,
	/// ...) and its title, shown and hidden through the banner it sits on.
	/// </summary>
	static UILabel MenuParts(MonoBehaviour menu, GameObject paper)
	{
		foreach (string name in new string[] { "Prev", "Next", "Close", "Return" })
			Set(menu, name.ToLower() + "Button", Button(paper, name, menu, name + "Button"));
		return Label(Picture(paper, "Banner").gameObject, "Title");
	}

	//----------------------------------
	// IN-GAME MESSAGES
	//----------------------------------

	const int messageSlots = 5;

	static void BuildTextGUI(GameObject root)
	{
		TextGUI text = Add<TextGUI>(root, "Messages");
		UIGrid grid = Add<UIGrid>(text.gameObject, "Grid");
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 40;
		Set(text, "grid", grid);
		// Each slot carries one label and both tweens, as TextGUI matches them by index.
		for (int i = 0; i < messageSlots; i++)
		{
			UILabel label = Label(grid.gameObject, "Message" + i);
			Fade(label.gameObject, 0.33f);
			Grow(label.gameObject, 0.33f, Vector3.one * 0.5f);
		}
	}

	//----------------------------------
	// POPUPS
	//----------------------------------

	static void BuildPopup(GameObject root)
	{
		PopupGUI popup = Add<PopupGUI>(root, "Popup");
		GameObject go = popup.gameObject;

		UI2DSprite fade = Picture(go, "Fade");
		fade.color = new Color(0, 0, 0, 0);
		Set(popup, "fadeGameObject", fade.gameObject);
		Set(popup, "fadeAlphaTweener", Fade(fade.gameObject, 0.2f, 0.6f));

		// The window the panels open in; it is fully shown when its alpha is 1.
		UIPanel window = Add<UIPanel>(go, "Window");
		window.alpha = 0;
		window.transform.localScale = Vector3.zero;
		TweenScale scale = Grow(window.gameObject, 0.2f, Vector3.zero);
		// The scale tween ending at 0 (played in reverse) hides the panels.
		Call(scale.onFinished, popup, "PopupScaleTweenerCallback", new EventDelegate.Parameter(scale, "tweenFactor"));
		Set(popup, "popupScaleTweener", scale);
		Set(popup, "popupAlphaTweener", Fade(window.gameObject, 0.2f));

		BuildResourceShortage(window.gameObject, popup);
		BuildSettings(window.gameObject, popup);
		BuildCharacterConfirm(window.gameObject, popup);
		BuildInputRequest(window.gameObject, popup);
		BuildUnitRange(window.gameObject, popup);
		BuildUpgrade(window.gameObject, popup);
	}

	static void BuildResourceShortage(GameObject window, PopupGUI popup)
	{
		GameObject panel = PopupPanel(window, popup, "resourceShortage");
		// The grid's parent is shown for the resource variants and hidden for the time-only ones.
		GameObject frame = Child(panel, "Missing");
		UI2DSprite[] icons;
		UILabel[] labels;
		Set(popup, "missingResourcesGrid", ResourceGrid(frame, out icons, out labels));
		Set(popup, "missingResourcesIcons", icons);
		Set(popup, "missingResourcesLabels", labels);
		Set(popup, "buyButtonLabel", Label(Button(panel, "Buy", popup, "Confirm").gameObject, "Label"));
		Label(Button(panel, "Cancel", popup, "Cancel").gameObject, "Label", "gui_cancel");
	}

	static void BuildSettings(GameObject window, PopupGUI popup)
	{
		GameObject panel = Child(window, "Settings");
		Set(popup, "settingsGameObject", panel);
		Label(panel, "Title", "gui_settings_title");
		Sprite on = Art(), off = Art();
		Set(popup, "onSprite", on);
		Set(popup, "offSprite", off);

		UIButton sfx = Button(panel, "SFX", popup, "ToggleSFX");
		Set(popup, "sfxButtonSprite", sfx.GetComponent<UI2DSprite>());
		Set(popup, "sfxButtonLabel", Label(sfx.gameObject, "Label"));
		Label(panel, "SFXName", "gui_settings_sfx");

		UIButton music = Button(panel, "Music", popup, "ToggleMusic");
		Set(popup, "musicButtonSprite", music.GetComponent<UI2DSprite>());
		Set(popup, "musicButtonLabel", Label(music.gameObject, "Label"));
		Label(panel, "MusicName", "gui_settings_music");

		Button(panel, "Close", popup, "Cancel");
	}

	static void BuildCharacterConfirm(GameObject window, PopupGUI popup)
	{
		GameObject panel = Child(window, "CharacterConfirm");
		Set(popup, "characterConfirmGameObject", panel);
		// The town keeper (return to town) and the defense captain (town defense).
		Sprite[] characters = Arts(2);
		characters[0].bounds = new Bounds(Vector3.zero, new Vector3(4, 6, 0));
		characters[1].bounds = new Bounds(Vector3.zero, new Vector3(5, 7, 0));
		Set(popup, "characters", characters);
		Set(popup, "characterConfirmCharacterSprite", Picture(panel, "Character"));
		Set(popup, "characterConfirmDescriptionLabel", Label(panel, "Description"));
		// The labels sit on their buttons, which are shown and swapped through them.
		UIButton confirm = Button(panel, "Confirm", popup, "Confirm");
		confirm.transform.localPosition = new Vector3(-150, -200);
		Set(popup, "characterConfirmConfirmLabel", Label(confirm.gameObject, "Label"));
		UIButton cancel = Button(panel, "Cancel", popup, "Cancel");
		cancel.transform.localPosition = new Vector3(150, -200);
		Set(popup, "characterConfirmCancelLabel", Label(cancel.gameObject, "Label"));
	}

	static void BuildInputRequest(GameObject window, PopupGUI popup)
	{
		GameObject panel = PopupPanel(window, popup, "inputRequest");
		// The typed text is the label of the input field; the button confirms what it holds.
		UILabel input = Label(Picture(panel, "Input").gameObject, "Text");
		Set(popup, "inputRequestLabel", input);
		UIButton ok = Button(panel, "OK", popup, "ConfirmInput", new EventDelegate.Parameter(input, "text"));
		Set(popup, "inputRequestConfirmLabel", Label(ok.gameObject, "Label"));
	}

	static void BuildUnitRange(GameObject window, PopupGUI popup)
	{
		GameObject panel = PopupPanel(window, popup, "unitRange");
		Set(popup, "unitRangeTopSprite", Picture(panel, "Top"));
		Set(popup, "unitRangeUnitIcon", UnitIconItem<UnitIcon>(panel, "Unit"));
		Button(panel, "Minus", popup, "UnitRangeMinus");
		Button(panel, "Plus", popup, "UnitRangePlus");
		// The button's sprite and its normal sprite turn green (hire) or red (dismiss).
		UIButton confirm = Button(panel, "Confirm", popup, "UnitRangeConfirm");
		Set(popup, "unitRangeButtonSprite", confirm.GetComponent<UI2DSprite>());
		Set(popup, "unitRangeButtonLabel", Label(confirm.gameObject, "Label"));
		Button(panel, "Close", popup, "Cancel");
		Set(popup, "redTop", Art());
		Set(popup, "greenTop", Art());
		Set(popup, "redButton", Art());
		Set(popup, "greenButton", Art());
	}

	static void BuildUpgrade(GameObject window, PopupGUI popup)
	{
		GameObject panel = PopupPanel(window, popup, "upgrade");
		Set(popup, "upgradeBigIcon", Picture(panel, "BigIcon"));
		UI2DSprite icon = Picture(panel, "Icon");
		Set(popup, "upgradeIcon", icon);
		Set(popup, "upgradeIconLabel", Label(icon.gameObject, "Grade"));
		Set(popup, "upgradeStat", StatProgressItem(panel, "Stat"));
		Set(popup, "upgradeButtonLabel", Label(Button(panel, "Upgrade", popup, "Confirm").gameObject, "Label"));
		Button(panel, "Close", popup, "Cancel");
	}

	/// <summary>
	/// A panel of the popup with its title and description labels, in the popup's fields
	/// prefix + "GameObject", "TitleLabel" and "DescriptionLabel".
	/// </summary>
	static GameObject PopupPanel(GameObject window, PopupGUI popup, string prefix)
	{
		GameObject panel = Child(window, prefix);
		Set(popup, prefix + "GameObject", panel);
		Set(popup, prefix + "TitleLabel", Label(panel, "Title"));
		Set(popup, prefix + "DescriptionLabel", Label(panel, "Description"));
		return panel;
	}

	//----------------------------------
	// HELPERS
	//----------------------------------

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	/// <summary>
	/// A label; with a key it shows that text, and Localize reads the key again.
	/// </summary>
	static UILabel Label(GameObject parent, string name, string key = null)
	{
		UILabel label = Add<UILabel>(parent, name);
		if (key != null)
		{
			label.localize.key = key;
			label.Localize();
		}
		return label;
	}

	static UI2DSprite Picture(GameObject parent, string name, Sprite sprite = null)
	{
		UI2DSprite picture = Add<UI2DSprite>(parent, name);
		picture.sprite2D = sprite;
		return picture;
	}

	/// <summary>
	/// A blank placeholder sprite.
	/// </summary>
	static Sprite Art()
	{
		return new Sprite();
	}

	static Sprite[] Arts(int n)
	{
		Sprite[] sprites = new Sprite[n];
		for (int i = 0; i < n; i++)
			sprites[i] = Art();
		return sprites;
	}

	/// <summary>
	/// A button with its sprite.
	/// </summary>
	static UIButton Button(GameObject parent, string name)
	{
		UI2DSprite sprite = Picture(parent, name, Art());
		UIButton button = sprite.gameObject.AddComponent<UIButton>();
		button.normalSprite2D = sprite.sprite2D;
		return button;
	}

	/// <summary>
	/// A button whose click calls method on target.
	/// </summary>
	static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method, params EventDelegate.Parameter[] parameters)
	{
		UIButton button = Button(parent, name);
		Call(button.onClick, target, method, parameters);
		return button;
	}

	static void Call(List<EventDelegate> list, MonoBehaviour target, string method, params EventDelegate.Parameter[] parameters)
	{
		EventDelegate call = new EventDelegate(target, method);
		if (parameters.Length > 0)
			call.parameters = parameters;
		list.Add(call);
	}

	/// <summary>
	/// A tweener that waits until the code plays it (the one go already holds, or a new one).
	/// </summary>
	static T Tween<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
			tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.enabled = false;
		return tween;
	}

	/// <summary>
	/// Fades in from alpha 0 when played.
	/// </summary>
	static TweenAlpha Fade(GameObject go, float duration, float to = 1)
	{
		TweenAlpha fade = Tween<TweenAlpha>(go, duration);
		fade.from = 0;
		fade.to = to;
		return fade;
	}

	/// <summary>
	/// Grows from the given scale to 1 when played.
	/// </summary>
	static TweenScale Grow(GameObject go, float duration, Vector3 from)
	{
		TweenScale grow = Tween<TweenScale>(go, duration);
		grow.from = from;
		grow.to = Vector3.one;
		return grow;
	}

	/// <summary>
	/// An Animation holding the named clips (the first is its default), played only when asked.
	/// </summary>
	static Animation Clips(GameObject go, float length, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		animation.playAutomatically = false;
		foreach (string name in names)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = name;
			clip.length = length;
			animation.AddClip(clip, name);
		}
		return animation;
	}

	/// <summary>
	/// A grid of one icon per resource (index i is ResourceType i+1), each with its amount label.
	/// </summary>
	static UIGrid ResourceGrid(GameObject parent, out UI2DSprite[] icons, out UILabel[] labels)
	{
		UIGrid grid = Add<UIGrid>(parent, "Grid");
		grid.cellWidth = 90;
		icons = new UI2DSprite[10];
		labels = new UILabel[10];
		for (int i = 0; i < 10; i++)
		{
			icons[i] = Picture(grid.gameObject, ((ResourceType)(i + 1)).ToString());
			labels[i] = Label(icons[i].gameObject, "Amount");
		}
		return grid;
	}

	static void Set(object target, string field, object value)
	{
		StandIn.SetField(target, field, value);
	}
}
