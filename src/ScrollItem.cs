using UnityEngine;

/// <summary>
/// One row of a LoopScrollView: shows the data object it is given.
/// </summary>
public class ScrollItem : MonoBehaviour
{
	public object Data { get; private set; }

	public void SetData(object data)
	{
		Data = data;
		Show(data);
	}

	protected virtual void Show(object obj)
	{
	}
}
