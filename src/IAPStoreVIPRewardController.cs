using UnityEngine;

/// <summary>
/// One reward slot of the VIP window: the item of that place in the VIP service's reward list.
/// </summary>
public class IAPStoreVIPRewardController : MonoBehaviour
{
	[SerializeField]
	private ItemObject itemObject;
	[SerializeField]
	private GameObject hightLight;

	public void SetupData(int index)
	{
		VipService.VipRewardInfo info = TeldatiaModuleManager.dataModule.vipService.vipRewardInfoList[index];
		itemObject.SetItem(TeldatiaModuleManager.dataModule.bagService.GetItemDataById(info.itemID), info.itemAmount);
		hightLight.SetActive(info.hightLightOn);
		gameObject.SetActive(true);
	}

	public void ClearSetupData()
	{
		gameObject.SetActive(false);
	}
}
