/// <summary>
/// The story's dialogue text.
/// </summary>
public class StoryText : StoryTextAbstract
{
	public override void ShowText(StoryData storyData, System.Action textEndFunc)
	{
		this.storyData = storyData;
		this.textEndFunc = textEndFunc;
		SetText();
	}
}
