// Stand-in for the NGUI kit: UISlider, a progress bar the finger can drag.
public class UISlider : UIProgressBar
{
}
