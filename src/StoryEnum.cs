/// <summary>
/// Values of the story scenes and their characters.
/// </summary>
public class StoryEnum
{
	public enum Expression
	{
		Default,
	}

	/// <summary>
	/// The effects a story step's scene plays (StoryData.sceneEffect, comma-separated).
	/// </summary>
	public enum SceneStatus
	{
		Idle,
		Move,
		Flare,
		Shake,
		Brighten,
		Darken,
		WhiteAlpha,
		BlackAlpha,
		WhiteSpeedLine,
		BlackSpeedLine,
		ChangeEffect,
	}
}
