/// <summary>
/// A static pass-through: SplitLines returns TeldatiaTextParser.SplitLines for the same text.
/// </summary>
public static class TeldatiaTextParserEx
{
	public static string[] SplitLines(string text)
	{
		return TeldatiaTextParser.SplitLines(text);
	}
}
