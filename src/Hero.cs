using UnityEngine;

/// <summary>
/// A partner fighting on the player's side.
/// </summary>
public class Hero : Actor
{
	public Packet.Partner partner;
	/// <summary>Where effects on this hero are played.</summary>
	public Transform effectRoot;

	public bool hasFeverBuff { get; private set; }

	public void AddFeverBuff()
	{
		hasFeverBuff = true;
	}

	public void RemoveFeverBuff()
	{
		hasFeverBuff = false;
	}
}
