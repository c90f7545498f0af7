using System.Collections;
using System.Collections.Generic;
using Packet;

/// <summary>
/// The endless battle's honour roll: a row a ranked player, in rank order.
/// </summary>
public class InfiniteRankList : View
{
	public RivalItem[] rankItems;

	protected override IEnumerator OnStart(object param)
	{
		List<ChartsPlayerInfo> list = (List<ChartsPlayerInfo>)param;
		for (int i = 0; i < rankItems.Length; i++)
		{
			rankItems[i].UpdateData(i < list.Count ? list[i] : null);
			rankItems[i].gameObject.SetActive(i < list.Count);
		}
		LoadingAnimation.Close();
		yield break;
	}

	/// <summary>
	/// Back to the endless battle's page.
	/// </summary>
	public void OnCloseClick()
	{
		OpenHome();
	}
}
