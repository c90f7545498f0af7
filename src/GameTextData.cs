/// <summary>
/// Text string stored under an integer key.
/// </summary>
public class GameTextData
{
	public int			key;

	public string		text;
}
