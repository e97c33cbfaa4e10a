// Stand-in for NGUI's UISlider (NGUI UI library): a progress bar the user can drag.
public class UISlider : UIProgressBar
{
}
