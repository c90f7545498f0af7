/// <summary>
/// Rolls one battle supply drop. Each weight from the BattleData row is combined with the matching
/// value in BattleManager's battleConfig. D100.GetIndex then picks a position in that weight array,
/// and positions 1 to 7 become a one-element array holding the matching item with amount 1.
/// </summary>
public static class BattleDataExtensions
{
	public static Packet.ItemAmount[] GetBattleItems(this BattleData battleData)
	{
		var battleConfig 	= BattleManager.Instance.battleConfig;

		// The config lowers the no-drop weight instead of adding to it: noDropPrSupply 60 with
		// battleConfig.sum 15 gives a weight of 45.
		var noDropPrSupply 	= battleData.noDropPrSupply - battleConfig.sum;
		var hpRecoverPr 	= battleData.hpRecoverPr 	+ battleConfig.hpRecoverPr;
		var spRecoverPr 	= battleData.spRecoverPr 	+ battleConfig.spRecoverPr;
		var atkUpPr 		= battleData.atkUpPr 		+ battleConfig.atkUpPr;
		var defUpPr 		= battleData.defUpPr 		+ battleConfig.defUpPr;
		var specialPr1 		= battleData.specialPr1 	+ battleConfig.specialPr1;
		var specialPr2 		= battleData.specialPr2 	+ battleConfig.specialPr2;
		var specialPr3 		= battleData.specialPr3 	+ battleConfig.specialPr3;

		int[] weights = new int[] {noDropPrSupply, hpRecoverPr, spRecoverPr, atkUpPr, defUpPr, specialPr1, specialPr2, specialPr3};
		// Case numbers equal positions in weights. Position 0, the no-drop weight, and any other
		// unmatched result fall to default and return an empty array.
		switch(D100.GetIndex(weights))
		{
			case 1:
				return CreateDropItem(battleData.hpRecoverId);
			case 2:
				return CreateDropItem(battleData.spRecoverId);
			case 3:
				return CreateDropItem(battleData.atkUpId);
			case 4:
				return CreateDropItem(battleData.defUpId);
			case 5:
				return CreateDropItem(battleData.specialId1);
			case 6:
				return CreateDropItem(battleData.specialId2);
			case 7:
				return CreateDropItem(battleData.specialId3);
			default:
				return new Packet.ItemAmount[0];
		}
	}

	static Packet.ItemAmount[] CreateDropItem(ItemData itemData)
	{
		return new Packet.ItemAmount[] { new Packet.ItemAmount() { itemId = itemData.id, amount = 1 } };
	}

}
