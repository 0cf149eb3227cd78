// Stand-in for NGUI's UISlider: a progress bar that the user drags.
public class UISlider : UIProgressBar
{
}
