using UnityEngine;

/// <summary>
/// The game's link to its install and purchase tracking service. No tracking service can be
/// reached here, so this stands in for it: the events are taken and sent nowhere.
/// </summary>
public class TrackingSdkManager : MonoBehaviour
{
	public static TrackingSdkManager Inst { get; private set; }

	void Awake()
	{
		Inst = this;
	}

	public void TrackingBeforeSoftupdate()
	{
	}

	public void TrackingPurchase(double costAmount, string receiptId, string productId)
	{
	}

	public void TrackingPurchaseSuccess(string productId)
	{
	}
}
