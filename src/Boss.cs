/// <summary>
/// The boss monster of a battle.
/// </summary>
public class Boss : Monster
{
}
