/// <summary>
/// A character of the album, collected once the player owns its partner.
/// </summary>
public class CharacterData
{
	public long id;
	public string name;
	public long partnerId;
}
