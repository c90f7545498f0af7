using System.Collections;
using UnityEngine;

/// <summary>
/// The characters of the story's steps: a step's characters come in over its admission speed and
/// go over its exit speed, in seconds, and StorySystem hears when they are in and when they are
/// gone (no renderer draws their art here).
/// </summary>
public class StoryCharManager : MonoBehaviour
{
	StoryData storyData;

	public IEnumerator Preload(StoryData[] storyDataList)
	{
		gameObject.SetActive(true);
		yield break;
	}

	public void ShowChar(StoryData storyData)
	{
		this.storyData = storyData;
		StartCoroutine(Move(storyData.admissionSpeed, StorySystem.StoryStatus.CharEnd));
	}

	public void CharExit()
	{
		StartCoroutine(Move(storyData.exitSpeed, StorySystem.StoryStatus.CharExitEnd));
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	IEnumerator Move(float seconds, StorySystem.StoryStatus endStatus)
	{
		if (seconds > 0f)
			yield return new WaitForSeconds(seconds);
		StorySystem.Inst.SetStatus(endStatus);
	}
}
