using UnityEngine;
using System.Collections;

/// <summary>
/// Regular Building notification system. Shows a clickable button to retrieve
/// pop-up window information.
/// </summary>
public class FloatingNotification : FloatingElement
{
    public delegate void EventHandler(MonoBehaviour monoBehaviour);
    public EventHandler onPress;
    public EventHandler onDeactivate;
    public MonoBehaviour bindedObject { get; private set; }

    private UILabel label;
    private TweenColor tweenColor;
    private bool deactivateRoutineDone = true;

    protected override void Awake()
    {
        base.Awake();

        label = GetComponentInChildren<UILabel>();
        tweenColor = GetComponent<TweenColor>();
    }

    public void ToggleColor(bool alert)
    {
        StartCoroutine(ToggleColorRoutine(alert));
    }

    public void ToggleColorInstant(bool alert)
    {
        if (alert)
        {
            // Reverse, reset, then forward snaps the tween to its start before playing, so the
            // color changes at once instead of continuing from where it stood.
            tweenColor.PlayReverse();
            tweenColor.ResetToBeginning();
            tweenColor.PlayForward();
        }
        else
        {
            tweenColor.PlayForward();
            tweenColor.ResetToBeginning();
            tweenColor.PlayReverse();
        }
    }

    private IEnumerator ToggleColorRoutine(bool alert)
    {
        // This is necessary because the color is invoked by the TimeManager. It could happen that the
        // object was deactivated right in that same moment.
        yield return new WaitForEndOfFrame();

        // Skips the color change while a deactivation is fading out.
        if (deactivateRoutineDone)
        {
            if (alert)
                tweenColor.PlayForward();
            else
                tweenColor.PlayReverse();
        }
    }

    public void SetNotification(string text, MonoBehaviour mb)
    {
        label.text = text;
        bindedObject = mb;

        // Fades in through the NotificationFade animation clip.
        BattlesExtension.PlayForward(animation, "NotificationFade");
    }

    public void Activate()
    {
        if (onPress != null)
            onPress(bindedObject);
    }

    public void Deactivate()
    {
        // Ignores repeated calls while a fade-out is running, so onDeactivate fires once per fade.
        if (deactivateRoutineDone) 
            StartCoroutine(DeactivateRoutine());
    }

    private void OnDisable()
    {
        // A coroutine stops when its object is disabled, so the flag is reset here or later
        // Deactivate calls would be ignored.
        deactivateRoutineDone = true;
    }

    public void OnClick()
    {
        Activate();
    }

    /// <summary>
    /// This script is coroutined because notifications should only
    /// get deactivated when the task is actually done.
    /// </summary>
    private IEnumerator DeactivateRoutine()
    {
        deactivateRoutineDone = false;

        BattlesExtension.PlayBackward(animation, "NotificationFade");

        // Waits until the fade clip finishes before the owner is told.
        while (animation.isPlaying)
            yield return null;

        if (onDeactivate != null)
            onDeactivate(bindedObject);

        deactivateRoutineDone = true;
    }
}
