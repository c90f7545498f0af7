using UnityEngine;

/// <summary>
/// The store screen. ChangePage switches the page it shows.
/// </summary>
public class StoreSystem : View
{
	public enum StorePage
	{
		StoreMenu
	}

	private static StoreSystem inst;

	[SerializeField]
	private GameObject storeMenu;

	void Awake()
	{
		inst = this;
	}

	/// <summary>
	/// Does nothing while the store screen is not open.
	/// </summary>
	public static void ChangePage(StorePage page, object param)
	{
		if (inst == null)
			return;

		inst.storeMenu.SetActive(page == StorePage.StoreMenu);
	}

	protected override void OverrideOnDestroy()
	{
		inst = null;
	}
}
