using System.Collections;

/// <summary>
/// Full-screen movies. Playing one is the device's work, which this build has not: the movie ends at once.
/// </summary>
public static class TeldatiaFullScreenMovie
{
	public static IEnumerator PlayOpVideo()
	{
		yield break;
	}
}
