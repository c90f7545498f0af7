using System.Collections;
using UnityEngine;

/// <summary>
/// The mask over the whole story screen, closed while the story plays and opened at its end.
/// </summary>
public class StoryFullScreenManager : MonoBehaviour
{
	[SerializeField] GameObject mask;

	public void Init()
	{
		mask.SetActive(false);
	}

	public IEnumerator OpenMask()
	{
		mask.SetActive(true);
		yield return null;
	}
}
