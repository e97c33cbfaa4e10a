using UnityEngine;

/// <summary>
/// A unit in a barrack's training queue; the head of the queue shows its training progress.
/// </summary>
public class TrainingUnitIcon : UnitIcon
{
	[SerializeField]
	private UISlider progressBar; // hidden unless the icon follows a barrack
	[SerializeField]
	private UILabel timeLabel; // the head's time left, a child of progressBar

	private PBarrack barrack;

	public override void SetUnitIcon(int index, int amount, Sprite sprite, CityMeleeData ut, EventHandler clickFunc, EventHandler infoFunc,
									 bool showInfo, bool unlocked, string format, bool pump = false, EventHandler dismissFunc = null)
	{
		base.SetUnitIcon(index, amount, sprite, ut, clickFunc, infoFunc, showInfo, unlocked, format, pump, dismissFunc);
		barrack = null;
		NGUITools.SetActive(progressBar.gameObject, false);
	}

	/// <summary>
	/// Follows the training of the barrack's first queued unit.
	/// </summary>
	public void SetProgressBar(PBarrack barrack)
	{
		this.barrack = barrack;
		NGUITools.SetActive(progressBar.gameObject, true);
		Refresh();
	}

	private void Update()
	{
		if (barrack != null)
			Refresh();
	}

	private void Refresh()
	{
		if (barrack.queue.Count == 0)
		{
			barrack = null;
			NGUITools.SetActive(progressBar.gameObject, false);
			return;
		}
		// finishTimestamp is when the head is trained.
		float total = (Data.GetByID(barrack.queue[0].id) as CityMeleeData).hireTime;
		float done = total - (float)(barrack.finishTimestamp - Production.currentTimestamp);
		progressBar.value = Mathf.Clamp(done / total, 0.01f, 1);
		timeLabel.text = GUIManager.BuildTimeLeftLabel(done, total);
		// The window's total wait and Finish price count down with the head.
		GUIBarrackWindow.instance.RefreshRecruitsTotalWaitingLabel();
	}
}
