using UnityEngine;

/// <summary>
/// Plays an Animation's clip forward or backward from where it stands: a stopped clip starts
/// from its start going forward and from its end going backward.
/// </summary>
public static class BattlesExtension
{
	public static void PlayForward(this Animation animation, string clip)
	{
		AnimationState state = animation[clip];
		state.speed = Mathf.Abs(state.speed);
		if (!animation.IsPlaying(clip))
			state.normalizedTime = 0;
		animation.Play(clip);
	}

	public static void PlayBackward(this Animation animation, string clip)
	{
		AnimationState state = animation[clip];
		state.speed = -Mathf.Abs(state.speed);
		if (!animation.IsPlaying(clip))
			state.normalizedTime = 1;
		animation.Play(clip);
	}
}
