using System.Collections.Generic;
using Packet;

/// <summary>
/// Makes the model of the partner its UISaveData holds (a SingleCreatPartner) each time the data
/// is set.
/// </summary>
public class CreatePartnerModelAll : CreatePartnerModel
{
	/// <summary>
	/// A partner to show, with the treasures its player holds.
	/// </summary>
	public class SingleCreatPartner
	{
		public Partner partner;
		public List<Treasure> enemyTreasures;
		public List<HolyTreasure> enemyHolyTreasures;
	}

	public override void UpdateData()
	{
		StartCoroutine(Create(GetData<SingleCreatPartner>().partner.detail));
	}
}
