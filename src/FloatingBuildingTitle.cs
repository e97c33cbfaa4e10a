/*
 * Floating label that shows a building's localized, upper-cased name and its level, and fades in
 * and out through the attached TweenAlpha. When the reverse fade started by Hide reaches zero
 * alpha, the tween callback reports the building through onDeactivate.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
[RequireComponent(typeof(TweenAlpha))]
public class FloatingBuildingTitle : FloatingElement
{
    public new delegate void EventHandler(MonoBehaviour monoBehaviour);

    /// <summary>
    /// Callback invoked after the element was faded away.
    /// </summary>
    public EventHandler onDeactivate;

    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel levelLabel;

    private UIPanel panel;
    private CityBuilding building;
    private TweenAlpha alphaTweener;

    protected override void Awake()
    {
        base.Awake();

        panel = GetComponent<UIPanel>();
        alphaTweener = GetComponent<TweenAlpha>();
    }

    private void OnEnable()
    {
        alphaTweener.PlayForward();   
        // Playing forward and then resetting restarts the fade-in from its start each time the
        // object is enabled.
        alphaTweener.ResetToBeginning();
    }

    public void SetBuilding(CityBuilding b)
    {
        building = b;

        alphaTweener.PlayForward();

        Refresh();
    }

    private void OnLocalize()
    {
        Refresh();
    }

    public void Hide()
    {
        alphaTweener.PlayReverse();
    }

    public void Refresh()
    {
        titleLabel.text = Localization.Get(building.pData.id + "_name");
        titleLabel.text = titleLabel.text.ToUpper();
        // Localize restores the label's format template, so the Format call below inserts the
        // level into fresh text rather than into already formatted text. The label is hidden for
        // level 0 or below.
        levelLabel.Localize();

        NGUITools.SetActive(levelLabel.gameObject, building.pData.level > 0);
        levelLabel.text = string.Format(levelLabel.text, building.pData.level);
    }

    public void TweenerCallback()
    {
        if (alphaTweener.value <= 0 && onDeactivate != null)
            onDeactivate(building);
    }
}
