using UnityEngine;

/// <summary>
/// A web page (the bulletin, the help desk) shown over the view. The page itself is drawn by the
/// device's web view, which this build has not; the placard keeps its address while it is open.
/// </summary>
public class Placard : MonoBehaviour
{
	public string url { get; private set; }

	public void OpenByResources(string url)
	{
		this.url = url;
		gameObject.SetActive(true);
	}

	public bool IsOpen()
	{
		return !string.IsNullOrEmpty(url);
	}

	public void Close()
	{
		url = null;
		gameObject.SetActive(false);
	}
}
