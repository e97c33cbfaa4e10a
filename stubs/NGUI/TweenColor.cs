// Stand-in for NGUI's TweenColor (NGUI UI library): tweens the colour of the widget on this object
// (or its first one below).
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = new Color(1f, 1f, 1f, 1f);
	public Color to = new Color(1f, 1f, 1f, 1f);

	// Used when there is no widget to drive.
	[SerializeField]
	Color mColor = new Color(1f, 1f, 1f, 1f);

	UIWidget target
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget : GetComponentInChildren<UIWidget>();
		}
	}

	public Color value
	{
		get
		{
			UIWidget widget = target;
			return widget != null ? widget.color : mColor;
		}
		set
		{
			UIWidget widget = target;
			if (widget != null) widget.color = value;
			else mColor = value;
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = Color.Lerp(from, to, factor);
	}
}
