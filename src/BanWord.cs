/// <summary>
/// Holds one public string field, word, and no methods.
/// </summary>
public class BanWord
{
	public string word;
}
