using System.Linq;
using Packet;

/// <summary>
/// Texts of the mails the system sends: a MailTagData tag in the title or the sender is replaced by
/// the MailContextData text whose key is the tag's type.
/// </summary>
public static class ExtMailData
{
	public static string titleCompile(Mail mail)
	{
		return Compile(mail.title);
	}

	public static string fromTextCompile(Mail mail)
	{
		return Compile(mail.fromText);
	}

	static string Compile(string text)
	{
		if (string.IsNullOrEmpty(text))
			return string.Empty;
		MailContextData[] contexts = TeldatiaModuleManager.dataModule.LoadSourceData<MailContextData>();
		foreach (MailTagData tag in TeldatiaModuleManager.dataModule.LoadSourceData<MailTagData>())
		{
			MailContextData context = contexts.FirstOrDefault(x => x.key == tag.type);
			if (context != null && !string.IsNullOrEmpty(tag.tag))
				text = text.Replace(tag.tag, context.value);
		}
		return text;
	}
}
