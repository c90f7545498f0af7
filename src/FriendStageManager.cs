/// <summary>
/// 自动战斗的时候好友提示，点击任意处消息，继续战斗
/// </summary>
public class FriendStageManager : StageManager {
	/// <summary>
	/// Cleared by the tip's callback and never set back to true, so a second ShowBattleTip returns
	/// at once.
	/// </summary>
	private bool isFriendTip = true;
    protected override System.Collections.IEnumerator ShowBattleTip()
    {
		var tipIndex = dataModule.battleService.IsMissionDataFriend;
		BattleManager.battleView.ShowFriendTipActive(tipIndex,true,SetIsFriendTip);
        // Holds the stage flow, checking once per frame until the player dismisses the tip.
        while(isFriendTip)
        {
			yield return new UnityEngine.WaitForEndOfFrame();

        }
    }
    void SetIsFriendTip()
    {
		isFriendTip = false;
    }
}
