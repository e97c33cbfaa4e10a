using UnityEngine;
using System.Collections;

// FX class which shows a floating number and fades it away.
public class FloatingNumber : FloatingElement
{
    public delegate void EventHandler(FloatingElement floatingElement);
    public EventHandler onFadeDone;
    
    // Label which contains the floating number.
    private UILabel label;

    private Vector3 targetPosition;

    // Speed for the diverse components of the floating animation.
    private static float fadeSpeed = 2.0f;
    private static float flySpeed = 5.0f;
    private static float shrinkSpeed = 4.0f;

    /// <summary>
    /// Unused by this class.
    /// </summary>
    private static Vector3 targetScale = Vector3.one*0.5f;

    [SerializeField]
    private AnimationCurve fadeCurve;
    [SerializeField]
    private AnimationCurve scaleCurve;

    private float scale = 1;

    protected override void Awake()
    {
        base.Awake();

        label = GetComponentInChildren<UILabel>();
    }

    // Sets the number and initiates the Fade.
    public void SetNumber(int number, Color color, Vector3 position, EventHandler onFadeFunc)
    {
        onFadeDone = onFadeFunc;

        label.text = number.ToString();
        label.color = color;
        targetPosition = position;

        // Resets the offset left from a previous use, since offset.y keeps growing while the
        // number rises.
        offset = Vector3.zero;

        StartCoroutine(FadeOut());
    }

    // Controls the animation itself. Flies up while fading out and shrinking in size.
    private IEnumerator FadeOut()
    {
        Color color = label.color;

        scale = scaleCurve.Evaluate(0);

        float scaleCurveProgress = 0;
        float fadeCurveProgress = 0;

        // With fadeSpeed 2 the fade lasts about 0.5 seconds; at shrinkSpeed 4 the scale curve
        // reaches 1 after 0.25 seconds and is then read past its end.
        while (fadeCurveProgress < 1)
        {
            yield return null;

            fadeCurveProgress += Time.deltaTime * fadeSpeed;
            scaleCurveProgress += Time.deltaTime * shrinkSpeed;

            label.color = Color.Lerp(color, Color.clear, fadeCurve.Evaluate(fadeCurveProgress));

            scale = scaleCurve.Evaluate(scaleCurveProgress);
                  
            // At flySpeed 5 over about 0.5 seconds the number rises about 2.5 world units.
            offset.y += Time.deltaTime * flySpeed;
        }

        if (onFadeDone != null)
            onFadeDone(this);
    }

    protected override void WorldSpaceUpdate()
    {
        // Scale lies between 0.5 and 1 by camera zoom, multiplied by the curve value.
        transform.localScale = Vector3.one * Mathf.Lerp(0.5f, 1, GameCamera.scaleFactor) * scale;

        // Follows a fixed world position instead of a target transform, projected onto the GUI
        // camera.
        pos = Camera.main.WorldToViewportPoint(targetPosition + offset + Vector3.up * 2);
        pos = GUIManager.guiCamera.ViewportToWorldPoint(pos);
        pos.z = 0;

        transform.position = pos;
    }
}
