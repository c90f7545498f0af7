/*
 * Exposes in-app purchasing to game code. A purchase starts with an int product id and reports
 * back through a callback. The SDK side calls back into OnBuyOneProductSuccess or
 * OnBuyOneProductFail with a JSON string. The interface also holds sell-item lists, top-up and
 * promotion flags, banner strings and random-page values.
 */
using System;
using System.Collections.Generic;

public interface IIapSdkModule
{
	/// <summary>
	/// Product ids here are ints, while IIapSdkInterface.BuyProduct takes a string id.
	/// </summary>
	void BuyOneProduct(int productId, Action<long> callback);
    
    // New sdk
    List<IapSdkModule.sellItemDetail> SellItemList { get; }
    /// <summary>
    /// The list is filtered by the needECoin amount.
    /// </summary>
    List<IapSdkModule.sellItemDetail> GoodECoinList(int needECoin);
    

    void CashInfoBcRefreshData(Action<int> callback = null);
    void DelDoFunc(Action<int> callback = null);
    void GetVersion(Action<int> callback);
    /// <summary>
    /// The success callback carries base64Code alongside billionJson.
    /// </summary>
    void OnBuyOneProductSuccess(string base64Code, string billionJson);
    /// <summary>
    /// The failure callback carries an error string plus the same billionJson payload as the
    /// success callback.
    /// </summary>
    void OnBuyOneProductFail(string error, string billionJson);

	List<string> catTalkList { get; }	
	
	bool IsFirstTimeTopUpState 		{ get; set; }
	bool IsFirstActionTime		 	{ get; set; }
	bool IsCheckFirstActionTime		{ get; set; }
	bool IsActionState	{ get; set; }
	bool IsOpenBigBanner { get; set; }
    string bigBanner { get; }
    string smallBanner { get; }
    
    bool IsRandomPage { get; set; }
    int getRandomAmount { get; set; }
    int getRandomPercent { get; set; }

    /// <summary>
    /// This callback receives three ints and a Packet.Acquisition.
    /// </summary>
    void BuyOneProductForPackageSystem(int productId, Action<int, Packet.Acquisition, int, int> callback);
}
