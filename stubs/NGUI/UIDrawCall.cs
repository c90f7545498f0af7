// Stand-in for the NGUI kit: UIDrawCall, here only the ways a panel can clip its widgets.
public class UIDrawCall
{
    public enum Clipping
    {
        None,
        SoftClip,
    }
}
