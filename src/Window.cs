using UnityEngine;

/// <summary>
/// Base of the GUI windows. A window is its own GameObject under the GUI's root: it starts active
/// so its Awake runs, closes itself in Start unless already shown, and opening one closes the
/// others.
/// </summary>
public class Window : MonoBehaviour
{
	private bool shown;

	/// <summary>
	/// The building the window shows, the one selected in GUIManager.
	/// </summary>
	public CityBuilding currentBuilding
	{
		get { return GUIManager.instance.currentBuilding as CityBuilding; }
	}

	protected virtual void Start()
	{
		if (!shown)
			NGUITools.SetActive(gameObject, false);
	}

	public virtual void Show()
	{
		shown = true;
		// Only the open windows are active.
		foreach (Window w in GUIManager.instance.GetComponentsInChildren<Window>())
			if (w != this)
				w.Hide();
		NGUITools.SetActive(gameObject, true);
	}

	public virtual void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}

	public virtual void RefreshLabels()
	{
	}
}
