// Stand-in for the NGUI kit's vertical table: UITableVertical, a UITable stacking its children downward.
public class UITableVertical : UITable
{
}
