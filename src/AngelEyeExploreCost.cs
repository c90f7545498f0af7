/// <summary>
/// An empty class that holds no data and no behaviour.
/// </summary>
public class AngelEyeExploreCost
{
}
