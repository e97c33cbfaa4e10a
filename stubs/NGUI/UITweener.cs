// Stand-in for NGUI's UITweener (NGUI UI library): moves a value from its start to its end over
// duration seconds while enabled, forward or in reverse, and runs onFinished when it gets there.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[SerializeField]
	float mFactor;
	// +1 playing forward, -1 playing in reverse.
	[SerializeField]
	float mDirection = 1f;

	/// <summary>
	/// How far the tween is from its start (0) to its end (1); a finish callback may read it.
	/// </summary>
	public float tweenFactor
	{
		get { return mFactor; }
	}

	void Update()
	{
		mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;

		if (duration <= 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			Sample(mFactor);
		}
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>
	/// Snaps to the start of the current direction: the beginning when playing forward, the end
	/// when playing in reverse.
	/// </summary>
	public void ResetToBeginning()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor);
	}

	void Sample(float factor)
	{
		OnUpdate(Mathf.Clamp01(factor));
	}

	protected abstract void OnUpdate(float factor);
}
