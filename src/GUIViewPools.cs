/*
 * Builds the pools prefab and the eight floating element prefabs it holds. BuildPoolsPrefab first
 * calls one private builder per element, and each builder passes StandIn.Prefab a name and a
 * callback that adds the element's behaviour and child widgets to the new root. It keeps the
 * transform of each result, then builds the Pools prefab itself, whose callback adds a FloatingGUI
 * and stores those eight transforms in its fields by name through Set.
 */
using UnityEngine;

/// <summary>
/// The pools prefab: FloatingGUI with the prefab of each floating element it hands out copies of.
/// </summary>
public static partial class GUIView
{
	public static GameObject BuildPoolsPrefab()
	{
		// All eight element prefabs are built before the Pools prefab and outside its callback,
		// which only stores their transforms.
		Transform number = FloatingNumberPrefab();
		Transform warning = FloatingWarningPrefab();
		Transform healthbar = HealthbarPrefab();
		Transform progress = FloatingProgressPrefab();
		Transform title = FloatingTitlePrefab();
		Transform notification = FloatingNotificationPrefab();
		Transform pointer = FloatingPointerPrefab();
		Transform constructionMenu = FloatingConstructionMenuPrefab();

		return StandIn.Prefab("Pools", delegate (GameObject root)
		{
			FloatingGUI pools = root.AddComponent<FloatingGUI>();
			// The fields are named by strings, so each name must match a FloatingGUI field
			// exactly; the compiler cannot check a renamed field.
			Set(pools, "numberPrefab", number);
			Set(pools, "warningPrefab", warning);
			Set(pools, "healthbarPrefab", healthbar);
			Set(pools, "progressPrefab", progress);
			Set(pools, "titlePrefab", title);
			Set(pools, "notificationPrefab", notification);
			Set(pools, "pointerPrefab", pointer);
			Set(pools, "constructionMenuPrefab", constructionMenu);
		});
	}

	static Transform FloatingNumberPrefab()
	{
		return StandIn.Prefab("FloatingNumber", delegate (GameObject root)
		{
			FloatingNumber number = root.AddComponent<FloatingNumber>();
			Label(root, "Number");
			// Fades over the whole flight; pops to 1.5 and settles at 1.
			Set(number, "fadeCurve", AnimationCurve.Linear(0, 0, 1, 1));
			// Traced halfway, at t = 0.5, the fade curve gives 0.5 and the scale curve gives 1.25.
			Set(number, "scaleCurve", AnimationCurve.Linear(0, 1.5f, 1, 1));
		}).transform;
	}

	static Transform FloatingWarningPrefab()
	{
		return StandIn.Prefab("FloatingWarning", delegate (GameObject root)
		{
			// The panel starts at alpha 0, so the warning stays unseen until that alpha is raised.
			root.AddComponent<UIPanel>().alpha = 0;
			Fade(root, 0.3f);
			FloatingWarning warning = root.AddComponent<FloatingWarning>();
			Set(warning, "label", Label(root, "Text"));
		}).transform;
	}

	static Transform HealthbarPrefab()
	{
		return StandIn.Prefab("Healthbar", delegate (GameObject root)
		{
			root.AddComponent<UIPanel>();
			// The slider sizes its foreground widget to its value, so the Foreground picture is
			// the visible part of the bar.
			root.AddComponent<UISlider>().foregroundWidget = Picture(root, "Foreground", Art());
			root.AddComponent<Healthbar>();
		}).transform;
	}

	static Transform FloatingProgressPrefab()
	{
		return StandIn.Prefab("FloatingProgress", delegate (GameObject root)
		{
			root.AddComponent<UIPanel>().alpha = 0;
			FloatingProgress progress = root.AddComponent<FloatingProgress>();
			// The end of a fade out gives the bar back.
			Call(Fade(root, 0.3f).onFinished, progress, "TweenerCallback");
			// No line here adds a UISlider, so one must already be on root once FloatingProgress
			// is added, because this line dereferences it at once.
			root.GetComponent<UISlider>().foregroundWidget = Picture(root, "Foreground", Art());
			// 0 building, 1 upgrading.
			Set(progress, "colors", new Color[] { new Color(0.3f, 0.9f, 0.3f), new Color(0.3f, 0.7f, 1f) });
			Set(progress, "label", Label(root, "Time"));
			Set(progress, "icon", Picture(root, "Icon"));
		}).transform;
	}

	static Transform FloatingTitlePrefab()
	{
		return StandIn.Prefab("FloatingBuildingTitle", delegate (GameObject root)
		{
			FloatingBuildingTitle title = root.AddComponent<FloatingBuildingTitle>();
			// As with the progress bar, a UIPanel must already exist on root after
			// FloatingBuildingTitle is added, because the alpha is set on it directly.
			root.GetComponent<UIPanel>().alpha = 0;
			Call(Fade(root, 0.3f).onFinished, title, "TweenerCallback");
			Set(title, "titleLabel", Label(root, "Title"));
			Set(title, "levelLabel", Label(root, "Level", "gui_building_level"));
		}).transform;
	}

	static Transform FloatingNotificationPrefab()
	{
		return StandIn.Prefab("FloatingNotification", delegate (GameObject root)
		{
			// The bubble turns red on an alert.
			root.AddComponent<UI2DSprite>().sprite2D = Art();
			// The tween runs from white to a light red; at tween factor 0.5 the colour is (1,
			// 0.65, 0.65).
			TweenColor alert = Tween<TweenColor>(root, 0.3f);
			alert.from = Color.white;
			alert.to = new Color(1f, 0.3f, 0.3f);
			Clips(root, 0.3f, "NotificationFade");
			root.AddComponent<FloatingNotification>();
			Label(root, "Text");
		}).transform;
	}

	static Transform FloatingPointerPrefab()
	{
		return StandIn.Prefab("FloatingPointer", delegate (GameObject root)
		{
			// The sprite is assigned to the public field directly, unlike the fields stored by
			// name with Set.
			FloatingPointer pointer = root.AddComponent<FloatingPointer>();
			// The arrow is the first child, the one the pointer turns.
			pointer.sprite = Picture(root, "Arrow", Art());
		}).transform;
	}

	static Transform FloatingConstructionMenuPrefab()
	{
		return StandIn.Prefab("FloatingConstructionMenu", delegate (GameObject root)
		{
			FloatingConstructionMenu menu = root.AddComponent<FloatingConstructionMenu>();
			// yButton holds the UI2DSprite on the Confirm button's object, so the Button helper
			// must leave one there or yButton is null; Cancel is wired to the menu but kept in no
			// field.
			menu.yButton = Button(root, "Confirm", menu, "Confirm").GetComponent<UI2DSprite>();
			Button(root, "Cancel", menu, "Cancel");
		}).transform;
	}
}
