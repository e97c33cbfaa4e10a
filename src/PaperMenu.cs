using UnityEngine;

/// <summary>
/// The paper dialog beside ScrollMenu, framing the hero and crystal shop windows: the same
/// buttons and title, shown without the scroll's animation.
/// </summary>
public class PaperMenu : MonoBehaviour
{
	public static PaperMenu instance;

	[SerializeField]
	private UIButton prevButton, nextButton, closeButton, returnButton; // their clicks call PrevButton, NextButton, CloseButton, ReturnButton

	[SerializeField]
	private UIPanel paperPanel; // the paper with its buttons and title

	[SerializeField]
	private UIPanel fadePanel; // darkens the city behind the paper

	public UILabel titleLabel; // its parent widget is shown or hidden with the title

	private ScrollMenu.EventHandler onPrevButton, onNextButton, onCloseButton, onReturnButton;

	private void Awake()
	{
		instance = this;
		HideInstant();
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public void Show(bool showPrevNextButtons, bool showCloseButton, bool showReturnButton, bool showTitle,
					 ScrollMenu.EventHandler prevFunc = null, ScrollMenu.EventHandler nextFunc = null,
					 ScrollMenu.EventHandler closeFunc = null, ScrollMenu.EventHandler returnFunc = null)
	{
		// The scroll menu is hidden first so the two menus are never open together.
		GUIManager.scrollMenu.HideInstant();

		NGUITools.SetActive(paperPanel.gameObject, true);
		NGUITools.SetActive(fadePanel.gameObject, true);
		NGUITools.SetActive(prevButton.gameObject, showPrevNextButtons);
		NGUITools.SetActive(nextButton.gameObject, showPrevNextButtons);
		NGUITools.SetActive(closeButton.gameObject, showCloseButton);
		NGUITools.SetActive(returnButton.gameObject, showReturnButton);
		NGUITools.SetActive(titleLabel.parent.gameObject, showTitle);

		onPrevButton = prevFunc;
		onNextButton = nextFunc;
		onCloseButton = closeFunc;
		onReturnButton = returnFunc;
	}

	public void HideInstant()
	{
		NGUITools.SetActive(paperPanel.gameObject, false);
		NGUITools.SetActive(fadePanel.gameObject, false);
	}

	public void PrevButton()
	{
		Call(onPrevButton);
	}

	public void NextButton()
	{
		Call(onNextButton);
	}

	public void ReturnButton()
	{
		Call(onReturnButton);
	}

	public void CloseButton()
	{
		Call(onCloseButton);
		HideInstant();
	}

	private static void Call(ScrollMenu.EventHandler handler)
	{
		if (handler != null)
			handler();
	}
}
