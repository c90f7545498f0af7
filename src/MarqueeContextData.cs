/// <summary>
/// Same key, enum name and value shape as MailContextData, kept as a separate type.
/// </summary>
public class MarqueeContextData
{
		public int key;
		public string enumName;
		public string value;
}
