/// <summary>
/// Holds a single public string field, with no key or id of its own.
/// </summary>
public class LeagueEventContextData
{
		public string value;
}
