// Stand-in for NGUI: UISlider, a progress bar the player can drag; it keeps its value as the bar does.

public class UISlider : UIProgressBar
{
}
