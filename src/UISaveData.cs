using UnityEngine;

/// <summary>
/// Holds the data an object of the UI shows. Setting it has every UIGetSaveData of the object
/// show the new data.
/// </summary>
public class UISaveData : MonoBehaviour
{
	/// <summary>
	/// The data; prefabs hand it to their buttons' events by this name.
	/// </summary>
	public object setObject;

	public void SetData(object data)
	{
		setObject = data;
		foreach (UIGetSaveData getter in GetComponents<UIGetSaveData>())
		{
			getter.UpdateData();
		}
	}

	public object GetData()
	{
		return setObject;
	}

	public T GetData<T>()
	{
		return (T)setObject;
	}
}
