/// <summary>
/// Id with a surname string and a name string.
/// </summary>
public class RandomNameData
{
		public long id;
		public string surname;
		public string name;
}
