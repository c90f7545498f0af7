using System;
using UnityEngine;

/// <summary>
/// A Live2D character. Live2D draws nothing here: showing the character shows its object, and the
/// expression asked for is kept.
/// </summary>
public class StoryCharLive2D : MonoBehaviour
{
	StoryEnum.Expression expression;
	Live2dActData act;

	Action touchAction;

	public void ShowLive2D(Camera camera = null)
	{
		gameObject.SetActive(true);
	}

	public void ShowLive2DExpression(StoryEnum.Expression expression)
	{
		this.expression = expression;
	}

	public void RandomShowLive2DExpression()
	{
		expression = (StoryEnum.Expression)UnityEngine.Random.Range(0, Enum.GetValues(typeof(StoryEnum.Expression)).Length);
	}

	public void ShowLive2DExpression(Live2dActData act)
	{
		this.act = act;
	}

	/// <summary>
	/// A touch on the character runs the action.
	/// </summary>
	public void OpenTouchMode(Action touchAction)
	{
		this.touchAction = touchAction;
	}

	void OnClick()
	{
		if (touchAction != null)
			touchAction();
	}
}
