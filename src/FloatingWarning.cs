/*
 * Floating warning bound to an object. Set localizes the label by key and fades it in. Deactivate
 * fades it out, waits for alpha to reach zero and then returns the element to FloatingGUI's
 * warning pool along with its bound object.
 */
using UnityEngine;
using System.Collections;

public class FloatingWarning : FloatingElement 
{
	private TweenAlpha alphaTweener;
	[SerializeField]
	private UILabel label;
	[HideInInspector]
	public MonoBehaviour bindedObject;
	private bool deactivateRoutineDone = true;
	
	
	protected override void Awake()
	{
		base.Awake();
		
		alphaTweener = GetComponent<TweenAlpha>();
	}
	
	public void Set(string key, MonoBehaviour mb)
	{
		label.localize.key = key;
		label.Localize();
		
		bindedObject = mb;
		
		alphaTweener.PlayForward();
	}
	
	public void Deactivate()
	{
		// A second call while the fade-out is running is ignored, so the element is pooled only
		// once.
		if (deactivateRoutineDone)
			StartCoroutine(DeactivateRoutine());
	}
	
	void OnLocalize()
	{
		label.Localize();
	}
	
	void OnDisable()
	{
		deactivateRoutineDone = true;
		alphaTweener.PlayForward();
		alphaTweener.ResetToBeginning();
	}
	
	IEnumerator DeactivateRoutine()
	{
		deactivateRoutineDone = false;
		
		alphaTweener.PlayReverse();
		
		while (alphaTweener.value > 0)
		{
			yield return null;	
		}
		
		deactivateRoutineDone = true;
		FloatingGUI.instance.PoolWarning(this, bindedObject);
	}
}
