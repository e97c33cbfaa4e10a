/*
 * Floating progress bar for a building. SetBuilding stores two callbacks and reads the total time
 * once, then Update calls Refresh every frame to set the slider and label from the remaining time.
 * Hide clears the progress callback so refreshing stops while the alpha fades out. The tween
 * callback reports the building through onDeactivate once alpha is 0.1 or less.
 */
using UnityEngine;

[RequireComponent(typeof(TweenAlpha))]
[RequireComponent(typeof(UISlider))]
public class FloatingProgress : FloatingElement
{
	public delegate void EventHandler(MonoBehaviour monoBehaviour);
	public EventHandler onDeactivate;

    public delegate float ProgressEventHandler(PBuilding b);
    private ProgressEventHandler getProgressFunc;
    private ProgressEventHandler getFinishFunc;

	[SerializeField]
	private UILabel label;
	[SerializeField]
	private UI2DSprite icon;
	
	private UISlider slider;

	[SerializeField]
	private Color[] colors;

	private CityBuilding building;
	private TweenAlpha alphaTweener;
	private float finishTime;
	
	protected override void Awake()
	{
		base.Awake();
		
		slider = GetComponent<UISlider>();
		alphaTweener = GetComponent<TweenAlpha>();
	}
	
	public void SetBuilding(CityBuilding building, ProgressEventHandler getProgressFunc, ProgressEventHandler getFinishFunc)
	{
        if (building == null)
        {
            Hide();
            return;
        }

		this.building = building;
        this.getProgressFunc = getProgressFunc;
        this.getFinishFunc = getFinishFunc;

		NGUITools.SetActive(icon.gameObject, false);
		finishTime = this.getFinishFunc(building.pData);

		alphaTweener.PlayForward();
	}

	public void Set(Sprite icon, int colorIndex = 0)
	{
		slider.foregroundWidget.color = colors[colorIndex];
		this.icon.sprite2D = icon;
		// Sets the height to keep the sprite's aspect ratio at the widget's width. For example, a
		// width of 64 with extents of 1 and 0.5 gives a height of 32.
		this.icon.height = (int) (this.icon.width * (icon.bounds.extents.y / icon.bounds.extents.x));
        NGUITools.SetActive(this.icon.gameObject, true);
	}

	private void OnLocalize()
	{
		Refresh();
	}
	
	public void Hide()
	{
        getProgressFunc = null;
		alphaTweener.PlayReverse();
	}
	
	public void Refresh()
	{
        if (getProgressFunc == null || building == null || building.pData == null)
            return;

        float buildTimeLeft = getProgressFunc(building.pData);
		// For example, 30 left of 120 gives a slider value of 0.25. The clamp keeps the value
		// between 0.01 and 1.
		slider.value = Mathf.Clamp(buildTimeLeft / finishTime, 0.01f, 1 );

		label.text = GUIManager.BuildTimeLeftLabel(buildTimeLeft, finishTime);
	}


	void Update()
	{
		Refresh();
    }

	public void TweenerCallback()
	{
		if (alphaTweener.value <= 0.1 && onDeactivate != null)
			onDeactivate(building);
	}

}
