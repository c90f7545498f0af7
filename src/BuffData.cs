/// <summary>
/// Holds an id, a name, a description and a battleUI string.
/// </summary>
public class BuffData
{
	public long id;
	public string name;
	public string description;

	public string battleUI;
}
