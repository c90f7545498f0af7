using System.Collections.Generic;

/// <summary>
/// Reads DataRelative, the sheet of links between tables: for each link a line
/// "class,field,refClass,refField", then a line of the keys that the class's rows refer to, one
/// per row in order, comma-separated (the keys of an array field split by '|').
/// </summary>
public static class DataRelative
{
    public static List<string> ReadLine(string text)
    {
        return new List<string>(TeldatiaTextParser.SplitLines(text));
    }
}
