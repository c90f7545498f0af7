using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Brings the downloaded files in softUpdatesPath up to date. The node list (Config.NodeInfoURL, a "name size md5" line a
/// file) names the files; those missing here or with another MD5 are fetched from beside the list.
/// </summary>
public class SoftUpdateManager : MonoBehaviour
{
	public static string softUpdatesPath = Path.Combine(Application.persistentDataPath, "SoftUpdates");

	List<string> files = new List<string>();
	System.Action<bool> onCompleted;
	System.Action<string> onError;

	/// <summary>
	/// The node list has been read and totalBytes counted.
	/// </summary>
	public bool isReady { get; private set; }

	public long totalBytes { get; private set; }

	public long currentBytes { get; private set; }

	public void StartUpdate(System.Action<bool> onCompleted, System.Action<string> onError)
	{
		this.onCompleted = onCompleted;
		this.onError = onError;
		StartCoroutine(ReadNodeInfo());
	}

	IEnumerator ReadNodeInfo()
	{
		using (var www = new WWW(Config.NodeInfoURL))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				onError(www.error);
				yield break;
			}
			foreach (string line in TeldatiaTextParser.SplitLines(www.text))
			{
				string[] node = line.Split(' ');
				string path = Path.Combine(softUpdatesPath, node[0]);
				if (!File.Exists(path) || HashHelper.GetMd5Hash(path) != node[2])
				{
					files.Add(node[0]);
					totalBytes += long.Parse(node[1]);
				}
			}
		}
		isReady = true;
	}

	public IEnumerator StartDownload()
	{
		Directory.CreateDirectory(softUpdatesPath);
		foreach (string file in files)
		{
			using (var www = new WWW(new System.Uri(new System.Uri(Config.NodeInfoURL), file).ToString()))
			{
				yield return www;
				if (!string.IsNullOrEmpty(www.error))
				{
					onError(www.error);
					yield break;
				}
				File.WriteAllBytes(Path.Combine(softUpdatesPath, file), www.bytes);
				currentBytes += www.bytes.Length;
			}
		}
		onCompleted(true);
	}
}
