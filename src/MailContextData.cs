/// <summary>
/// Maps an integer key and enum name to a string value.
/// </summary>
public class MailContextData
{
		public int key;
		public string enumName;
		public string value;
}
