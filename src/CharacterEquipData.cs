/// <summary>
/// An empty class whose instances carry no data.
/// </summary>
public class CharacterEquipData
{
}
