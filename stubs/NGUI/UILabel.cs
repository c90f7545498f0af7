// Stand-in for the NGUI kit: UILabel, a widget showing a text.
public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;

    // Sizes the widget to its text, a character taking the font size each way.
    public void MakePixelPerfect()
    {
        SetDimensions(text.Length * fontSize, fontSize);
    }
}
