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

	//----------------------------------
	// POOLS
	//----------------------------------

	/// <summary>
	/// The element bound to key, or a free one of the group (a new copy when all are in use).
	/// </summary>
	private T Take<T>(FloatingGroup group, MonoBehaviour key) where T : FloatingElement
	{
		FloatingElement element;
		if (key != null && group.binds.TryGetValue(key, out element))
			return (T)element;

		element = group.list.Find(delegate (FloatingElement e) { return !e.gameObject.activeInHierarchy; });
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
			group.binds[key] = element;
		return (T)element;
	}

	private void Give(FloatingGroup group, MonoBehaviour key)
	{
		FloatingElement element;
		if (key != null && group.binds.TryGetValue(key, out element))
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

	//----------------------------------
	// NUMBERS
	//----------------------------------

	/// <summary>
	/// A number rising and fading over a world position.
	/// </summary>
	public void ShowNumber(int number, Color color, Vector3 position)
	{
		FloatingNumber n = Take<FloatingNumber>(numbers, null);
		n.SetNumber(number, color, position, PoolNumber);
	}

	private void PoolNumber(FloatingElement element)
	{
		NGUITools.SetActive(element.gameObject, false);
	}

	//----------------------------------
	// WARNINGS
	//----------------------------------

	public FloatingWarning ShowWarning(string key, MonoBehaviour mb)
	{
		FloatingWarning w = Take<FloatingWarning>(warnings, mb);
		w.SetTarget(mb.transform);
		w.Set(key, mb);
		return w;
	}

	/// <summary>
	/// Fades the object's warning out; it comes back through PoolWarning.
	/// </summary>
	public void HideWarning(MonoBehaviour mb)
	{
		FloatingWarning w = Bound<FloatingWarning>(warnings, mb);
		if (w != null)
			w.Deactivate();
	}

	public void PoolWarning(FloatingWarning warning, MonoBehaviour mb)
	{
		Give(warnings, mb);
	}

	//----------------------------------
	// HEALTHBARS
	//----------------------------------

	/// <summary>
	/// The damage dealer's healthbar, taken from the pool when it has none. A bar whose fade has
	/// ended (Healthbar asks once faded) goes back to the pool instead.
	/// </summary>
	public Healthbar RetriveHealthbar(DamageDealer dd)
	{
		Healthbar h = Bound<Healthbar>(healthbars, dd);
		if (h != null && h.GetComponent<UIPanel>().alpha < 0.01f)
		{
			Give(healthbars, dd);
			return h;
		}
		if (h == null)
		{
			h = Take<Healthbar>(healthbars, dd);
			h.SetDamageDealer(dd);
			h.SetTarget(dd.transform);
		}
		return h;
	}

	//----------------------------------
	// BUILDING PROGRESS BARS
	//----------------------------------

	public FloatingProgress ShowProgress(CityBuilding building, FloatingProgress.ProgressEventHandler getProgressFunc, FloatingProgress.ProgressEventHandler getFinishFunc)
	{
		FloatingProgress p = Take<FloatingProgress>(progresses, building);
		p.onDeactivate = PoolProgress;
		p.SetTarget(building.transform);
		p.SetBuilding(building, getProgressFunc, getFinishFunc);
		return p;
	}

	/// <summary>
	/// Fades the building's bar out; it comes back through its onDeactivate.
	/// </summary>
	public void HideProgress(CityBuilding building)
	{
		FloatingProgress p = Bound<FloatingProgress>(progresses, building);
		if (p != null)
			p.Hide();
	}

	private void PoolProgress(MonoBehaviour mb)
	{
		Give(progresses, mb);
	}

	//----------------------------------
	// BUILDING TITLES
	//----------------------------------

	public FloatingBuildingTitle ShowTitle(CityBuilding building)
	{
		FloatingBuildingTitle t = Take<FloatingBuildingTitle>(titles, building);
		t.onDeactivate = PoolTitle;
		t.SetTarget(building.transform);
		t.SetBuilding(building);
		return t;
	}

	public void HideTitle(CityBuilding building)
	{
		FloatingBuildingTitle t = Bound<FloatingBuildingTitle>(titles, building);
		if (t != null)
			t.Hide();
	}

	private void PoolTitle(MonoBehaviour mb)
	{
		Give(titles, mb);
	}

	//----------------------------------
	// NOTIFICATIONS
	//----------------------------------

	public FloatingNotification ShowNotification(string text, MonoBehaviour mb, FloatingNotification.EventHandler onPress)
	{
		FloatingNotification n = Take<FloatingNotification>(notifications, mb);
		n.onPress = onPress;
		n.onDeactivate = PoolNotification;
		n.SetTarget(mb.transform);
		n.SetNotification(text, mb);
		return n;
	}

	public void HideNotification(MonoBehaviour mb)
	{
		FloatingNotification n = Bound<FloatingNotification>(notifications, mb);
		if (n != null)
			n.Deactivate();
	}

	private void PoolNotification(MonoBehaviour mb)
	{
		Give(notifications, mb);
	}

	//----------------------------------
	// POINTER AND CONSTRUCTION MENU
	//----------------------------------

	public FloatingPointer ShowPointer(MonoBehaviour mb)
	{
		FloatingPointer p = Take<FloatingPointer>(pointers, mb);
		p.SetTarget(mb.transform);
		return p;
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
		FloatingConstructionMenu m = Take<FloatingConstructionMenu>(constructionMenus, building);
		m.SetTarget(building.transform);
		return m;
	}

	public void HideConstructionMenu(CityBuilding building)
	{
		Give(constructionMenus, building);
	}
}
