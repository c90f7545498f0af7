using UnityEngine;

/// <summary>
/// Base of the widgets that show the data of the UISaveData on their object: UpdateData runs each
/// time the data is set.
/// </summary>
public abstract class UIGetSaveData : MonoBehaviour
{
	protected UISaveData saveDataCom
	{
		get { return GetComponent<UISaveData>(); }
	}

	protected object saveObj
	{
		get { return saveDataCom == null ? null : saveDataCom.GetData(); }
	}

	public T GetData<T>()
	{
		return saveDataCom.GetData<T>();
	}

	public abstract void UpdateData();

	public virtual void ClearData()
	{
	}
}
