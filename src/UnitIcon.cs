using UnityEngine;

/// <summary>
/// A unit's icon in a list: picture, amount in its format, and click, info and dismiss handlers.
/// </summary>
public class UnitIcon : GUIItem
{
	public delegate void EventHandler(CityMeleeData ut);

	[SerializeField]
	protected UI2DSprite icon;
	[SerializeField]
	protected UILabel amountLabel;
	[SerializeField]
	protected GameObject infoButton; // its click calls Info
	[SerializeField]
	protected GameObject dismissButton; // its click calls Dismiss
	[SerializeField]
	protected UITweener pumpTweener; // a TweenScale on the icon from about 1.2 back to 1

	[HideInInspector]
	public CityMeleeData ut;

	private bool unlocked;

	private EventHandler onClick, onInfo, onDismiss;

	private static readonly Color lockedColor = new Color(0.4f, 0.4f, 0.4f);

	/// <summary>
	/// Fills the icon. A locked unit is greyed and ignores clicks; the info button shows with
	/// showInfo, the dismiss button with a dismiss handler; format null shows the bare amount.
	/// </summary>
	public virtual void SetUnitIcon(int index, int amount, Sprite sprite, CityMeleeData ut, EventHandler clickFunc, EventHandler infoFunc,
									bool showInfo, bool unlocked, string format, bool pump = false, EventHandler dismissFunc = null)
	{
		this.ut = ut;
		this.unlocked = unlocked;
		onClick = clickFunc;
		onInfo = infoFunc;
		onDismiss = dismissFunc;

		icon.sprite2D = sprite;
		icon.color = unlocked ? Color.white : lockedColor;
		amountLabel.text = string.Format(format ?? "{0}", amount);

		NGUITools.SetActive(infoButton, showInfo && infoFunc != null);
		NGUITools.SetActive(dismissButton, dismissFunc != null);

		if (pump)
			Pump();
	}

	public void Pump()
	{
		pumpTweener.ResetToBeginning();
		pumpTweener.PlayForward();
	}

	public void OnClick()
	{
		if (unlocked && onClick != null)
			onClick(ut);
	}

	public void Info()
	{
		if (onInfo != null)
			onInfo(ut);
	}

	public void Dismiss()
	{
		if (onDismiss != null)
			onDismiss(ut);
	}
}
