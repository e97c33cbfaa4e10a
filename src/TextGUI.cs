/*
 * Shows short coloured notifications by cycling through a fixed pool of labels found under one
 * grid. ShowMessage takes the next label in turn, localizes and optionally formats its text,
 * colours it, moves it to the end of the grid and plays its alpha and scale tweens. It then starts
 * a fade-out coroutine for that slot. The label, tween and coroutine arrays are used in parallel
 * by slot index, so every grid child needs one label and both tweens. When more messages arrive
 * than there are labels, the oldest slot is reused.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A static gui behaviour class that contains the ingame notification widget.
/// </summary>
public class TextGUI : MonoBehaviour
{
    //----------------------------------
    // PUBLIC VARIABLES
    //----------------------------------

    public static TextGUI instance;

    //----------------------------------
    // PRIVATE VARIABLES
    //----------------------------------

    [SerializeField]
    private UIGrid grid;

    private UILabel[] labels;
    private TweenAlpha[] alphaTweeners;
    private TweenScale[] scaleTweeners;
    private Coroutine[] fadeOuts;
    /// <summary>
    /// Indexed by the numeric value of the Colors enum, so both must keep the same order: Purple 0,
    /// Red 1, Green 2.
    /// </summary>
    private readonly Color[] colors = { new Color(1f, 0.3529412f, 1f), new Color(1f, 0f, 0f), new Color(0f, 1f, 0f) };
    /// <summary>
    /// Starts at -1 so the first ShowMessage moves to slot 0; with three labels the slots run 0, 1,
    /// 2, 0.
    /// </summary>
    private int cursor = -1;

    public enum Colors
    {
        Purple,
        Red,
        Green
    }

    //----------------------------------
    // MONOBEHAVIOUR FUNCTIONS
    //----------------------------------

    private void Awake()
    {
        instance = this;
        labels = grid.GetComponentsInChildren<UILabel>();
        alphaTweeners = grid.GetComponentsInChildren<TweenAlpha>();
        scaleTweeners = grid.GetComponentsInChildren<TweenScale>();
        fadeOuts = new Coroutine[labels.Length];
        // Reuses the level-load reset so that every label starts hidden.
        OnLevelWasLoaded();
    }

    private void OnDestroy()
    {
        instance = null;
    }

    private void OnLevelWasLoaded()
    {
        for (int i = 0; i < labels.Length; i++)
        {
            HideMessage(i);
        }
        StopAllCoroutines();
    }

    //----------------------------------
    // PUBLIC FUNCTIONS
    //----------------------------------

    /// <summary>
    /// Shows the message.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="color">Color.</param>
    /// <param name="data">Data.</param>
    public void ShowMessage(string key = "gui_warning_defaulterror", Colors color = Colors.Red, object[] data = null)
    {
        //find the next cursor
        cursor++;
        if (cursor >= labels.Length)
            cursor = 0;

        //localize
        labels[cursor].localize.key = key;
        labels[cursor].Localize();
        if (data != null)
        {
            // The items in data fill the placeholders of the localized text in order.
            labels[cursor].text = string.Format(labels[cursor].text, data);
        }
        labels[cursor].color = colors[(int)color];
        labels[cursor].gameObject.SetActive(true);
        // Moving the label to the end of the grid before Reposition places the newest message last
        // in the stack.
        labels[cursor].transform.SetAsLastSibling();
        labels[cursor].transform.localPosition = Vector3.zero;
        alphaTweeners[cursor].PlayForward();
        scaleTweeners[cursor].PlayForward();
        grid.Reposition();
        // A reused slot's older fade-out is stopped, so it cannot end the new message early.
        if (fadeOuts[cursor] != null) StopCoroutine(fadeOuts[cursor]);
        fadeOuts[cursor] = StartCoroutine(MessageFadeOut(cursor));
    }

    /// <summary>
    /// Hides the message.
    /// </summary>
    /// <param name="i">The index.</param>
    private void HideMessage(int i)
    {
        // Playing the tweens forward and then resetting them returns each one to its starting
        // values before the label is switched off, ready for the next ShowMessage.
        alphaTweeners[i].PlayForward();
        scaleTweeners[i].PlayForward();
        alphaTweeners[i].ResetToBeginning();
        scaleTweeners[i].ResetToBeginning();
        labels[i].gameObject.SetActive(false);
    }

    private IEnumerator MessageFadeOut(int i)
    {
        float endTime = Time.time + 2f;
        while (Time.time < endTime)
        {
            // A label pushed above y 200 by newer messages is hidden at once instead of running
            // out its timeline.
            if (labels[i].transform.localPosition.y > 200f)
            {
                HideMessage(i);
                yield break;
            }
            yield return null;
        }
        // After two seconds on screen the tweens run backwards, and the label is switched off once
        // that 0.33-second reverse has had time to finish.
        alphaTweeners[i].PlayReverse();
        scaleTweeners[i].PlayReverse();
        endTime = Time.time + 0.33f;
        while (Time.time < endTime)
        {
            if (labels[i].transform.localPosition.y > 200f)
            {
                HideMessage(i);
                yield break;
            }
            yield return null;
        }
        labels[i].gameObject.SetActive(false);
    }
}
