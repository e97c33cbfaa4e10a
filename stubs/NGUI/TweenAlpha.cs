// Stand-in for NGUI's TweenAlpha (NGUI UI library): tweens the alpha of the widget or panel on
// this object (or its first one below).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// Used when there is no widget or panel to drive.
	[SerializeField]
	float mAlpha = 1f;

	UIRect target
	{
		get
		{
			UIRect rect = GetComponent<UIRect>();
			return rect != null ? rect : GetComponentInChildren<UIRect>();
		}
	}

	public float value
	{
		get
		{
			UIRect rect = target;
			return rect != null ? rect.alpha : mAlpha;
		}
		set
		{
			UIRect rect = target;
			if (rect != null) rect.alpha = value;
			else mAlpha = value;
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
	}
}
