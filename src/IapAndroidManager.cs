using System.Collections;

/// <summary>
/// The game's bridge to the Android store's billing. No store can be reached here, so it stands
/// in for one that takes no payment: the product list can't be had and every purchase fails.
/// </summary>
public class IapAndroidManager : IIapSdkInterface
{
	protected const string NoStore = "the store is not available";

	protected IapSdkModule module;

	public virtual int OsType { get { return 1; } }

	public IEnumerator Initialize(IapSdkModule module)
	{
		this.module = module;
		yield break;
	}

	public void Remove()
	{
		module = null;
	}

	public void GetAllProductList(string[] productIds)
	{
		module.GetProductListResponce(false, NoStore);
	}

	public void GetAllProductList(IapSdkModule.sellItemDetail[] productIds)
	{
		module.GetProductListResponce(false, NoStore);
	}

	public void GetOneProduct(string id)
	{
		module.GetProductListResponce(false, NoStore);
	}

	public void BuyProduct(string id)
	{
		module.OnBuyOneProductFail(NoStore, string.Empty);
	}
}
