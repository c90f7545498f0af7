// Stand-in for FingerGestures: TapGesture, the event a tap recognizer sends; with no input none is sent.
public class TapGesture
{
}
