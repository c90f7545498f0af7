using System;
using UnityEngine;

/// <summary>
/// A row of the achievement view's list; a row of the VIP tab shows through its VIPScrollItem.
/// </summary>
public class AchievementList : TeldatiaWrapItem
{
	public AchievementView mainView;

	[SerializeField]
	private VIPScrollItem vipScrollItem;

	protected override void SetItem(object data)
	{
		VIPAchievementData vipData = data as VIPAchievementData;
		if (vipData == null)
		{
			throw new NotImplementedException();
		}
		vipScrollItem.AchView = mainView;
		vipScrollItem.SetItem(vipData);
	}
}
