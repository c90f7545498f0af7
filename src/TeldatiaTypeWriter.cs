using System.Collections;
using UnityEngine;

/// <summary>
/// Types a text into the label a few characters at a time. NGUI tags such as [FFFFFF] are shown
/// whole.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TeldatiaTypeWriter : MonoBehaviour
{
	private UILabel label;
	private string text;

	private System.Action endFunc;

	/// <summary>
	/// endFunc runs once the whole text is typed; isSound is for the typing sound, not played here.
	/// </summary>
	public void StartWriter(string text, int typePerSecond, System.Action endFunc = null, bool isSound = false)
	{
		label = GetComponent<UILabel>();
		this.text = text;
		this.endFunc = endFunc;
		label.text = string.Empty;
		StopAllCoroutines();
		StartCoroutine(Write(typePerSecond));
	}

	/// <summary>
	/// Shows the whole text at once, without running endFunc.
	/// </summary>
	public void Complete()
	{
		StopAllCoroutines();
		label.text = text;
	}

	IEnumerator Write(int typePerSecond)
	{
		float time = 0f;
		int shown = 0;
		while (shown < text.Length)
		{
			yield return null;
			time += Time.deltaTime;
			int target = Mathf.Min(text.Length, (int)(time * typePerSecond));
			while (shown < target)
			{
				shown = NextEnd(shown);
			}
			label.text = text.Substring(0, shown);
		}
		if (endFunc != null)
			endFunc();
	}

	// End of the character or tag that starts at index.
	int NextEnd(int index)
	{
		if (text[index] == '[')
		{
			int close = text.IndexOf(']', index);
			if (close > 0)
			{
				return close + 1;
			}
		}
		return index + 1;
	}
}
