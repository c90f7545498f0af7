using System.Collections;
using UnityEngine;

/// <summary>
/// The story's text box: a step's speaker's name, then its text typed out; StorySystem hears when
/// the box is ready, when the text is all out and when the box has closed.
/// </summary>
public class StoryTextManager : MonoBehaviour
{
	[SerializeField] UILabel nameLabel;
	[SerializeField] StoryText storyText;

	StoryData storyData;

	public IEnumerator Preload()
	{
		gameObject.SetActive(true);
		yield break;
	}

	public void Init(StoryData storyData)
	{
		this.storyData = storyData;
		nameLabel.text = StorySystem.IsFieldNull(storyData.specailName) ? string.Empty : storyData.specailName;
		StorySystem.Inst.SetStatus(StorySystem.StoryStatus.InitTextEnd);
	}

	public void ShowText()
	{
		storyText.ShowText(storyData, () => StorySystem.Inst.SetStatus(StorySystem.StoryStatus.TextEnd));
	}

	public void TextFF()
	{
		storyText.TextFF();
	}

	public void TextExit()
	{
		StorySystem.Inst.SetStatus(StorySystem.StoryStatus.TextExitEnd);
	}
}
