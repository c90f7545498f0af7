// Stand-in for the NGUI kit: UILabel, a widget showing a text.
public class UILabel : UIWidget
{
    public string text = "";

    public int fontSize = 16;
}
