using System.Collections;
using UnityEngine;

/// <summary>
/// The loading animation shown over the screen while the game waits; Open shows it, Close hides
/// it.
/// </summary>
public class LoadingAnimation : MonoBehaviour
{
	static LoadingAnimation inst;

	public static IEnumerator Initialize()
	{
		GameObject go = new GameObject("LoadingAnimation");
		go.transform.SetParent(TeldatiaModuleManager.guiModule.UI_ROOT.transform);
		inst = go.AddComponent<LoadingAnimation>();
		go.SetActive(false);
		yield break;
	}

	public static void Open(LoadingAnimationType type)
	{
		inst.gameObject.SetActive(true);
	}

	public static void Close()
	{
		inst.gameObject.SetActive(false);
	}
}
