// The host's part: what the Unity player does for the game. It creates the objects of the main
// scene (GameManager, and the CrossAreaConsole the offline server reads), runs frames, prints the
// screen and passes taps on.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

static class Program
{
	const int DefaultFrames = 300;

	static int Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("CrossAreaConsole").AddComponent<CrossAreaConsole>();

		List<string> commands = new List<string>();
		if (Console.IsInputRedirected)
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length > 0)
					commands.Add(line.Trim());
			}
		}
		if (commands.Count == 0)
		{
			commands.Add("frames " + DefaultFrames);
			commands.Add("show");
		}

		foreach (string command in commands)
		{
			string[] parts = command.Split(new char[] { ' ' }, 3);
			switch (parts[0])
			{
				case "frames":
					for (int i = int.Parse(parts[1]); i > 0; i--)
						PlayerLoop.RunFrame();
					break;
				case "show":
					foreach (GameObject root in PlayerLoop.Roots)
						Show(root, root.name);
					break;
				case "click":
					UICamera.Notify(Find(command.Substring(6)), "OnClick", null);
					break;
				case "type":
					Type(command.Substring(5));
					break;
				case "quit":
					return 0;
				default:
					Console.Error.WriteLine("unknown command: " + command);
					return 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Prints an active object and its active children, one line each: its path, then what its
	/// widgets show.
	/// </summary>
	static void Show(GameObject go, string path)
	{
		if (!go.activeInHierarchy)
			return;

		StringBuilder line = new StringBuilder(path);
		foreach (Component component in go.GetComponents<Component>())
		{
			if (component is UILabel)
				line.Append(" [label \"" + ((UILabel)component).text + "\"]");
			else if (component is UISprite)
				line.Append(" [sprite " + ((UISprite)component).spriteName + "]");
			else if (component is UIButton)
				line.Append(" [button]");
			else if (component is MonoBehaviour)
				line.Append(" <" + component.GetType().Name + ">");
		}
		Console.WriteLine(line);

		foreach (Transform child in go.transform)
			Show(child.gameObject, path + "/" + child.name);
	}

	/// <summary>
	/// Sets the input field at the path to the text after it; names in the path may hold spaces, so
	/// the path is the longest start of the line that names an object.
	/// </summary>
	static void Type(string pathAndText)
	{
		for (int end = pathAndText.Length; end > 0; end = pathAndText.LastIndexOf(' ', end - 1))
		{
			GameObject go = TryFind(pathAndText.Substring(0, end));
			if (go != null)
			{
				go.GetComponent<UIInput>().value = end < pathAndText.Length ? pathAndText.Substring(end + 1) : string.Empty;
				return;
			}
		}
		throw new ArgumentException("no object at " + pathAndText);
	}

	/// <summary>
	/// The object at a path of names from a root object, "root/child/...".
	/// </summary>
	static GameObject Find(string path)
	{
		GameObject go = TryFind(path);
		if (go == null)
			throw new ArgumentException("no object at " + path);
		return go;
	}

	static GameObject TryFind(string path)
	{
		string[] names = path.Split(new char[] { '/' }, 2);
		foreach (GameObject root in PlayerLoop.Roots)
		{
			if (root.name == names[0])
			{
				Transform t = names.Length == 1 ? root.transform : root.transform.Find(names[1]);
				return t == null ? null : t.gameObject;
			}
		}
		return null;
	}
}
