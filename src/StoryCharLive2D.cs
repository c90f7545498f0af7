using System;
using UnityEngine;

/// <summary>
/// A Live2D character. Live2D draws nothing here: showing the character shows its object, and an
/// expression asked for shows nothing.
/// </summary>
public class StoryCharLive2D : MonoBehaviour
{
	Action touchAction;

	public void ShowLive2D(Camera camera = null)
	{
		gameObject.SetActive(true);
	}

	public void ShowLive2DExpression(StoryEnum.Expression expression)
	{
	}

	public void RandomShowLive2DExpression()
	{
	}

	public void ShowLive2DExpression(Live2dActData act)
	{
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
