public class CharacterData
{
}
