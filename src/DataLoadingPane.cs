using UnityEngine;

/// <summary>
/// The pane shown while the game's data loads; the game removes it when loading is done.
/// </summary>
public class DataLoadingPane : MonoBehaviour
{
	static DataLoadingPane inst;

	public static DataLoadingPane Inst
	{
		get
		{
			if (inst == null)
			{
				inst = new GameObject("DataLoadingPane").AddComponent<DataLoadingPane>();
			}
			return inst;
		}
	}

	public void Destroy()
	{
		Destroy(gameObject);
	}
}
