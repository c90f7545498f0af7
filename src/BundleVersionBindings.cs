using UnityEngine;

/// <summary>
/// The version of the installed build, as the platform gives it.
/// </summary>
public static class BundleVersionBindings
{
	public static string GetVersionInfo()
	{
		return Application.version;
	}
}
