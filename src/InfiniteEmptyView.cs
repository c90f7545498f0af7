/*
 * Wraps the incoming parameter as an infinite-battle CommonBattleInfo and loads the
 * InfiniteBattleViewTop view with it, leaving the loading animation open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InfiniteEmptyView : View
{
	public InfiniteEmptyView()
	{
	}

	public override IEnumerator Initialize(object param)
	{
		CommonBattleInfo battleInfo = new CommonBattleInfo(CommonBattleType.InfiniteBattle, param);
		ViewManager.LoadViewNonAutoCloseLoadingAni("InfiniteBattleViewTop", null, battleInfo);
		yield return null;
	}
}
