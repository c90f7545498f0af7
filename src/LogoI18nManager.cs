using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts of the logo and soft-update scenes in the language of Config.i18n, read before the game's data is:
/// Resources/LogoI18n/&lt;language&gt;, a "KEY&lt;tab&gt;text" line each.
/// </summary>
public static class LogoI18nManager
{
	static Config.I18n language;
	static Dictionary<string, string> dict;

	public static Dictionary<string, string> Dict
	{
		get
		{
			if (dict == null || language != Config.i18n)
			{
				language = Config.i18n;
				dict = new Dictionary<string, string>();
				foreach (string line in TeldatiaTextParser.SplitLines(Resources.Load<TextAsset>("LogoI18n/" + language).text))
				{
					string[] parts = line.Split('\t');
					dict[parts[0]] = parts[1];
				}
			}
			return dict;
		}
	}
}
