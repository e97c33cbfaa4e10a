/*
 * Drives the shared scroll-paper menu. Show turns on the scroll and fade panels, sets which of the
 * previous, next, close and return buttons and the title are visible, and stores the callbacks
 * those buttons forward to. The open animation runs only when the scroll panel was inactive before
 * the call, so calling Show again while open just swaps the buttons and callbacks. HideInstant
 * turns both panels off at once. HideSmooth turns the scroll off and fades the backdrop out, and a
 * coroutine switches the fade panel off afterwards. Show first hides the paper menu instantly, so
 * the two menus never stay open together.
 */
using UnityEngine;

/// <summary>
/// A static gui behaviour class that contains the scroll paper menu widget.
/// </summary>
public class ScrollMenu : MonoBehaviour
{
    //----------------------------------
    // STATIC VARIABLES
    //----------------------------------

    /// <summary>
    /// Stores the static instance of this class.
    /// </summary>
    public static ScrollMenu instance;

    //----------------------------------
    // PRIVATE VARIABLES
    //----------------------------------

    [SerializeField]
    private UIButton prevButton;

    [SerializeField]
    private UIButton nextButton;

    [SerializeField]
    private UIButton closeButton;

    [SerializeField]
    private UIButton returnButton;

    [SerializeField]
    private UIPanel scrollPanel;

    [SerializeField]
    private UIPanel fadePanel;

    public UILabel titleLabel;

    private string titleFormat;

    //----------------------------------
    // PUBLIC VARIABLES
    //----------------------------------

    public EventHandler onPrevButton, onNextButton, onCloseButton, onReturnButton;

    public delegate void EventHandler();

    //----------------------------------
    // MONOBEHAVIOUR FUNCTIONS
    //----------------------------------

    private void Awake()
    {
        instance = this;
        // Makes every later Show play the ScrollOpen clip at three times its authored speed.
        scrollPanel.animation["ScrollOpen"].speed = 3;
        HideInstant();
    }

    private void Start()
    {
        // Repeats the instant hide from Awake, so the menu starts closed even if Show ran between
        // Awake and Start.
        HideInstant();
    }

    private void OnDestroy()
    {
        instance = null;
    }

    //----------------------------------
    // PUBLIC FUNCTIONS
    //----------------------------------

    public bool ScrollMenuIsEnabled()
    {
        return scrollPanel.cachedGameObject.activeInHierarchy;
    }

    // public function to show the scroll menu all at once
    public void Show(bool showPrevNextButtons, bool showCloseButton, bool showReturnButton, bool showTitle,
                     EventHandler prevFunc = null, EventHandler nextFunc = null, EventHandler closeFunc = null, EventHandler returnFunc = null)
    {
        PaperMenu.instance.HideInstant(); // close dialog

        // This has to be read before the panels are activated below, since afterwards it would
        // always read as enabled and the open animation would never play.
        bool doAnim = !ScrollMenuIsEnabled(); // disabled

        NGUITools.SetActive(scrollPanel.gameObject, true);
        NGUITools.SetActive(fadePanel.gameObject, true);
        NGUITools.SetActive(prevButton.gameObject, showPrevNextButtons);
        NGUITools.SetActive(nextButton.gameObject, showPrevNextButtons);
        NGUITools.SetActive(closeButton.gameObject, showCloseButton);
        NGUITools.SetActive(returnButton.gameObject, showReturnButton);
        NGUITools.SetActive(titleLabel.parent.gameObject, showTitle);

        // Every Show replaces all four callbacks, so an argument left out clears any handler an
        // earlier caller set.
        onPrevButton = prevFunc;
        onNextButton = nextFunc;
        onCloseButton = closeFunc;
        onReturnButton = returnFunc;

        if (doAnim)
        {
            scrollPanel.animation.Play();
            fadePanel.animation.PlayForward("FadeOut");
            // Cancels a pending fade-panel shutdown from an earlier HideSmooth, which would
            // otherwise switch the backdrop off half a second into this show.
            StopCoroutine("DisableFadeoutPanel");
        }
    }

    // public function to smoothly hide the scroll menu alltogether
    public void HideSmooth()
    {
        NGUITools.SetActive(scrollPanel.gameObject, false);
        fadePanel.animation.PlayBackward("FadeOut");
        // Started by name so that Show can stop it by the same name if the menu reopens during the
        // fade.
        StartCoroutine("DisableFadeoutPanel");
    }

    // public function to instantly hide the scroll menu alltogether
    public void HideInstant()
    {
        NGUITools.SetActive(scrollPanel.gameObject, false);
        NGUITools.SetActive(fadePanel.gameObject, false);
    }

    // the coroutine to completely disable the fade panel once the hiding alpha animation is over
    private System.Collections.IEnumerator DisableFadeoutPanel()
    {
        // The fade panel stays active for half a second so the reversed FadeOut can play before
        // the panel is switched off.
        yield return new WaitForSeconds(0.5f);
        NGUITools.SetActive(fadePanel.gameObject, false);
    }

    public void ShowPrevNext(bool showPrev, bool showNext)
    {
        NGUITools.SetActive(prevButton.gameObject, showPrev);
        NGUITools.SetActive(nextButton.gameObject, showNext);
    }

    public void ShowPrevNext(bool showPrevNext)
    {
        NGUITools.SetActive(prevButton.gameObject, showPrevNext);
        NGUITools.SetActive(nextButton.gameObject, showPrevNext);
    }

    public void AddTitleData(object arg)
    {
        // Fills the {0} placeholder of the current label text, so the text must be freshly
        // localized first; a format like "Barrack {0}" with arg 2 becomes "Barrack 2", and a
        // second call finds no placeholder left.
        titleLabel.text = string.Format(titleLabel.text, arg);
    }

    public void PrevButton()
    {
        // Each button handler does nothing when its callback is null.
        if (onPrevButton != null)
        {
            onPrevButton();
        }
    }

    public void NextButton()
    {
        if (onNextButton != null)
        {
            onNextButton();
        }
    }

    public void ReturnButton()
    {
        if (onReturnButton != null)
        {
            onReturnButton();
        }
    }

    public void CloseButton()
    {
        if (onCloseButton != null)
        {
            onCloseButton();
        }
        // The close callback runs first, and then the menu always hides smoothly, even when no
        // callback is set.
        HideSmooth();
    }
}
