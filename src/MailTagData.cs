/// <summary>
/// Tag string with a long id and an integer type.
/// </summary>
public class MailTagData
{
		public long id;
		public string tag;
		public int type;
}
