/// <summary>
/// Info entry with an id, a title and contents text.
/// </summary>
public class GameInfoData
{
	public int		id;
	
	public string   title;

	public string   contents;
}
