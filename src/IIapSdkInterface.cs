/*
 * Adapts a platform purchase SDK. The adapter reports an int OsType and is initialized against an
 * IapSdkModule through an IEnumerator. It fetches product details by string id or by
 * sellItemDetail, buys by string id, and is torn down with Remove.
 */
using System.Collections;
using System.Collections.Generic;


public interface IIapSdkInterface
{
	int OsType { get; }

	IEnumerator Initialize(IapSdkModule module);

	void Remove();
    
    void GetAllProductList(string[] productIds);
    void GetAllProductList(IapSdkModule.sellItemDetail[] productIds);
    void GetOneProduct(string id);
    
    void BuyProduct(string id);
    
}
