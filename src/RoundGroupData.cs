/// <summary>
/// Group id with a RoundData reference, which chains on through that round's own next.
/// </summary>
public class RoundGroupData
{
		public int id;
		public RoundData next;
}
