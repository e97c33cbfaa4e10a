/*
 * Shows an integer on a label and as a fill fraction of a progress bar, counting the shown number
 * toward a target over several frames. NewValue, or the value setter, stores the target and
 * restarts ValueTweenRoutine. Each frame that routine steps currentValue, pulses the icon through
 * IconPump and redraws through Refresh. InstantSet and Reset change the shown value without
 * animation, and SetLimit sets the fill divisor.
 */
using System;
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIProgressBar))]
public class ResourceBar : MonoBehaviour
{
	int currentValue;
	int targetValue;
	float maxValue = 1;
	float progressTargetValue;
	[SerializeField]
	UILabel label;
	public UIProgressBar progress;
	[SerializeField]
	UI2DSprite icon;
	
	[SerializeField]
	float tweenSpeed = 3f;

	string format = "{0}";
	bool pumpDone = true;
	bool lerpDone = true;

	void OnLevelWasLoaded()
	{
		PumpReset();
	}

	public int value
	{
		get { return targetValue; }
		set { NewValue(value); }
	}

	public void NewValue(int newValue)
	{
		targetValue = newValue;
		// Dividing by a float maxValue keeps this from being integer division. maxValue is at least
		// 1, so any positive value fills a bar without a limit and 0 leaves it empty.
		progressTargetValue = Mathf.Clamp01(newValue/maxValue);
		// An inactive bar only stores the target. Starting the routine by name lets StopCoroutine
		// end a running one first.
		if (gameObject.activeInHierarchy){
			StopCoroutine("ValueTweenRoutine");
			StartCoroutine("ValueTweenRoutine");
		}
	}
	
	public void Reset(int newValue)
	{
		if (progress){
			progress.value = 0;
		}
		currentValue = newValue;
	}
	
	public void InstantSet(int newValue)
	{
		currentValue = newValue;
		if (progress){
			progress.value = Mathf.Clamp01(newValue/maxValue);
		}
		Refresh();
	}

	IEnumerator ValueTweenRoutine()
	{
		while (currentValue != targetValue || progress.value!=progressTargetValue){
			// Rounding up while rising and down while falling moves at least 1 per frame; for
			// example, 10 toward 100 with factor 0.048 gives 14.32, which becomes 15.
			currentValue = (targetValue>currentValue) ?
				Mathf.CeilToInt(Mathf.Lerp(currentValue, targetValue, Time.deltaTime*tweenSpeed)) : 
					Mathf.FloorToInt(Mathf.Lerp(currentValue, targetValue, Time.deltaTime*tweenSpeed));
			
			IconPump();
			Refresh();
			yield return null;
		}
	}
	
	void Refresh()
	{
		if (label)
		{
			label.text = string.Format(format, currentValue);
		}
		if (progress){
			progress.value = Mathf.Clamp01(currentValue/maxValue);
		}
	}
	
	public void SetLimit(int maxValue)
	{
		// Limits below 1 become 1, so the fill never divides by zero.
		this.maxValue = Mathf.Max(maxValue, 1);
		progressTargetValue = Mathf.Clamp01(targetValue/this.maxValue);
		Refresh();
	}

	void PumpReset()
	{
		pumpDone = true;
		lerpDone = true;
		if (icon){
			icon.transform.localScale = Vector3.one;
		}
	}

	public void IconPump()
	{
		if (pumpDone && icon){
			icon.transform.localScale = Vector3.one*UnityEngine.Random.Range(1.1f, 1.2f);
			StartCoroutine(IconPumpRoutine());
			if (lerpDone){
				StartCoroutine(IconLerpRoutine());
			}
		}
	}

	IEnumerator IconPumpRoutine()
	{
		pumpDone = false;
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
		pumpDone = true;
	}
	
	/// <summary>
	/// Each frame closes 5 × deltaTime of the gap toward scale 1, then snaps to exactly 1 once y
	/// drops below 1.01.
	/// </summary>
	IEnumerator IconLerpRoutine()
	{
		lerpDone = false;
		while (true){
			icon.transform.localScale = Vector3.Lerp(icon.transform.localScale, Vector3.one, Time.deltaTime*5f);
			if (icon.transform.localScale.y < 1.01f){
				icon.transform.localScale = Vector3.one;
				lerpDone = true;
				break;
			}
			yield return null;
		}
	}
}
