using UnityEngine;

/// <summary>
/// Hands out the floating elements from one pool (FloatingGroup) per kind and takes them back
/// when their fade ends. An element bound to an object (the one it floats over) is that object's
/// until given back; asking again gives the same one.
/// </summary>
public class FloatingGUI : MonoBehaviour
{
	public static FloatingGUI instance;

	[SerializeField]
	private Transform numberPrefab, warningPrefab, healthbarPrefab, progressPrefab, titlePrefab,
		notificationPrefab, pointerPrefab, constructionMenuPrefab; // element prefabs; copies are made under this object

	private FloatingGroup numbers, warnings, healthbars, progresses, titles, notifications, pointers, constructionMenus;

	private void Awake()
	{
		instance = this;
		numbers = new FloatingGroup(numberPrefab);
		warnings = new FloatingGroup(warningPrefab);
		healthbars = new FloatingGroup(healthbarPrefab);
		progresses = new FloatingGroup(progressPrefab);
		titles = new FloatingGroup(titlePrefab);
		notifications = new FloatingGroup(notificationPrefab);
		pointers = new FloatingGroup(pointerPrefab);
		constructionMenus = new FloatingGroup(constructionMenuPrefab);
	}

	private void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	/// <summary>
	/// The element bound to key, or a free one of the group (a new copy when all are in use) bound
	/// to key and following it.
	/// </summary>
	private T Take<T>(FloatingGroup group, MonoBehaviour key) where T : FloatingElement
	{
		FloatingElement element;
		if (key != null && group.binds.TryGetValue(key, out element))
			return (T)element;

		element = group.list.Find(delegate (FloatingElement e) { return !e.gameObject.activeSelf; });
		if (element == null)
		{
			Transform t = Instantiate(group.prefab) as Transform;
			t.parent = transform;
			t.localScale = Vector3.one;
			element = t.GetComponent<FloatingElement>();
			group.list.Add(element);
		}
		NGUITools.SetActive(element.gameObject, true);
		if (key != null)
		{
			group.binds[key] = element;
			element.SetTarget(key.transform);
		}
		return (T)element;
	}

	/// <summary>
	/// The element bound to key goes back to the group.
	/// </summary>
	private void Give(FloatingGroup group, MonoBehaviour key)
	{
		FloatingElement element;
		if (group.binds.TryGetValue(key, out element))
		{
			group.binds.Remove(key);
			NGUITools.SetActive(element.gameObject, false);
		}
	}

	private T Bound<T>(FloatingGroup group, MonoBehaviour key) where T : FloatingElement
	{
		FloatingElement element;
		group.binds.TryGetValue(key, out element);
		return element as T;
	}

	/// <summary>
	/// A number rising and fading over a world position.
	/// </summary>
	public void ShowNumber(int number, Color color, Vector3 position)
	{
		Take<FloatingNumber>(numbers, null).SetNumber(number, color, position,
			delegate (FloatingElement e) { NGUITools.SetActive(e.gameObject, false); });
	}

	/// <summary>
	/// A warning over mb; its Deactivate fades it out and gives it back through PoolWarning.
	/// </summary>
	public FloatingWarning ShowWarning(string key, MonoBehaviour mb)
	{
		FloatingWarning w = Take<FloatingWarning>(warnings, mb);
		w.Set(key, mb);
		return w;
	}

	public void PoolWarning(FloatingWarning warning, MonoBehaviour mb)
	{
		Give(warnings, mb);
	}

	/// <summary>
	/// The damage dealer's healthbar, taken from the pool when it has none. Once faded (Healthbar
	/// asks then) the bar goes back to the pool.
	/// </summary>
	public Healthbar RetriveHealthbar(DamageDealer dd)
	{
		Healthbar h = Bound<Healthbar>(healthbars, dd);
		if (h == null)
		{
			h = Take<Healthbar>(healthbars, dd);
			h.SetDamageDealer(dd);
		}
		else if (h.GetComponent<UIPanel>().alpha < 0.01f)
		{
			Give(healthbars, dd);
		}
		return h;
	}

	/// <summary>
	/// A progress bar over the building; its Hide fades it out and gives it back.
	/// </summary>
	public FloatingProgress ShowProgress(CityBuilding building, FloatingProgress.ProgressEventHandler getProgressFunc, FloatingProgress.ProgressEventHandler getFinishFunc)
	{
		FloatingProgress p = Take<FloatingProgress>(progresses, building);
		p.onDeactivate = delegate (MonoBehaviour mb) { Give(progresses, mb); };
		p.SetBuilding(building, getProgressFunc, getFinishFunc);
		return p;
	}

	public void HideProgress(CityBuilding building)
	{
		FloatingProgress p = Bound<FloatingProgress>(progresses, building);
		if (p != null)
			p.Hide();
	}

	/// <summary>
	/// The building's title; its Hide fades it out and gives it back.
	/// </summary>
	public FloatingBuildingTitle ShowTitle(CityBuilding building)
	{
		FloatingBuildingTitle t = Take<FloatingBuildingTitle>(titles, building);
		t.onDeactivate = delegate (MonoBehaviour mb) { Give(titles, mb); };
		t.SetBuilding(building);
		return t;
	}

	/// <summary>
	/// A notification over mb; its Deactivate fades it out and gives it back.
	/// </summary>
	public FloatingNotification ShowNotification(string text, MonoBehaviour mb, FloatingNotification.EventHandler onPress)
	{
		FloatingNotification n = Take<FloatingNotification>(notifications, mb);
		n.onPress = onPress;
		n.onDeactivate = delegate (MonoBehaviour b) { Give(notifications, b); };
		n.SetNotification(text, mb);
		return n;
	}

	public FloatingPointer ShowPointer(MonoBehaviour mb)
	{
		return Take<FloatingPointer>(pointers, mb);
	}

	public void HidePointer(MonoBehaviour mb)
	{
		Give(pointers, mb);
	}

	/// <summary>
	/// The confirm and cancel buttons over a building being placed.
	/// </summary>
	public FloatingConstructionMenu ShowConstructionMenu(CityBuilding building)
	{
		return Take<FloatingConstructionMenu>(constructionMenus, building);
	}

	public void HideConstructionMenu(CityBuilding building)
	{
		Give(constructionMenus, building);
	}
}
