/// <summary>
/// Splits the text of the settings sheets.
/// </summary>
public static class TeldatiaTextParser
{
    /// <summary>
    /// The text's non-empty lines, for \n or \r\n line ends.
    /// </summary>
    public static string[] SplitLines(string text)
    {
        return text.Replace("\r", string.Empty).Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
    }
}
