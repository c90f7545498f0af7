/// <summary>
/// The battle's handler of the fingers' gestures on the stage, put on the gestures module for the
/// length of a battle.
/// </summary>
public class GestureManager : FingerGesturesHandler
{
}
