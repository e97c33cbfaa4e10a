/*
 * Slider that shows a DamageDealer's share of its maximum HP. Each Refresh makes the panel fully
 * opaque and restarts a timer. After 1.5 seconds the timer fades the panel out and then hands the
 * healthbar back to FloatingGUI.
 */
using UnityEngine;
using System.Collections;

// Health Bar GUI
public class Healthbar : FloatingElement
{
    
    private UISlider slider;
    private DamageDealer dd;
    private UIPanel panel;
    
    private float duration = 1.5f;
    private float fadeSpeed = 3; // Higher speed? faster fadout

    protected override void Awake()
    {
        base.Awake();

        slider = GetComponent<UISlider>();
        panel = GetComponent<UIPanel>();
    }

    public void SetDamageDealer(DamageDealer dd)
    {
        this.dd = dd;
    }

    // Called from DamageDealer event when taking damage.
    public void Refresh()
    {
		// For example, 30 of 120 HP gives 0.25, and the result never drops below 0.01.
		slider.value = Mathf.Clamp((float)dd.HP / (float)dd.data.maxHP[dd.idx], 0.01f, 1);

        if (duration >= 0)
        {
            panel.alpha = 1;

            // Cancels any pending fade, so repeated hits keep the bar visible.
            StopAllCoroutines();
            StartCoroutine(DurationRoutine());
        }
    }

    private IEnumerator DurationRoutine()
    {
        yield return new WaitForSeconds(duration);

        yield return StartCoroutine(FadeOutRoutine());

        FloatingGUI.instance.RetriveHealthbar(dd);
    }

    private IEnumerator FadeOutRoutine()
    {
        while (panel.alpha >= 0.01f)
        {
            // At 3 alpha per second, a fully opaque panel fades out in about a third of a second.
            panel.alpha -= Time.deltaTime*fadeSpeed;

            yield return null;
        }
    }

}
