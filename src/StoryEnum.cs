/// <summary>
/// Values of the story scenes and their characters.
/// </summary>
public class StoryEnum
{
	public enum Expression
	{
		Default,
	}
}
