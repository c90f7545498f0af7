// The host's part: what the Unity player does for the game. It starts the stand-in of the game's web servers and points
// the game's web addresses at it (GAME_WEB_HOST), keeps PlayerPrefs in a file beside the program, loads the first scene
// (LogoScene, or the scene its argument names), runs frames, prints the screen and passes taps on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

static class Program
{
	const int DefaultFrames = 300;

	static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		// The game's scripts, whose components the scenes hold.
		Assembly.Load("Game");
		using (WebServer server = WebServer.Start(Path.Combine(AppContext.BaseDirectory, "WebServer", "files"), Path.Combine(AppContext.BaseDirectory, "accounts.json")))
		{
			Environment.SetEnvironmentVariable("GAME_WEB_HOST", server.Address);
			PlayerPrefs.UseFile(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"));
			PlayerLoop.LoadScene(args.Length > 0 ? args[0] : "LogoScene");
			int result = Run();
			PlayerPrefs.Save();
			return result;
		}
	}

	/// <summary>
	/// Runs each command of standard input as it is read, so that a pause in the input lets the
	/// machine's clock move on; with none, runs the default frames and prints the screen.
	/// </summary>
	static int Run()
	{
		bool any = false;
		string line;
		while (Console.IsInputRedirected && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			any = true;
			int? result = Run(line.Trim());
			if (result != null)
				return result.Value;
		}
		if (!any)
		{
			Run("frames " + DefaultFrames);
			Run("show");
		}
		return 0;
	}

	/// <summary>
	/// Runs one command; the program's result when it ends the run, else null.
	/// </summary>
	static int? Run(string command)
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
				// A tap where no button is shown does nothing.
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
		return null;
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
			GameObject go = Find(pathAndText.Substring(0, end));
			if (go != null)
			{
				go.GetComponent<UIInput>().value = end < pathAndText.Length ? pathAndText.Substring(end + 1) : string.Empty;
				return;
			}
		}
		throw new ArgumentException("no object at " + pathAndText);
	}

	/// <summary>
	/// The object at a path of names from a root object, "root/child/...", or null.
	/// </summary>
	static GameObject Find(string path)
	{
		string[] names = path.Split(new char[] { '/' }, 2);
		foreach (GameObject root in PlayerLoop.Roots)
		{
			Transform found = root.name != names[0] ? null : names.Length == 1 ? root.transform : root.transform.Find(names[1]);
			if (found != null)
				return found.gameObject;
		}
		return null;
	}
}
