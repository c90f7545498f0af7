/*
 * Describes the homepage's server-backed state. This covers the daily login reward, per-system
 * hints and open/close switches, banners, the bulletin URL, the ranking list and invite codes.
 * Most requests take a callback that receives the response packet. Several of them have a matching
 * Release or Remove method that drops the stored callback. Cached results such as gameInfoData and
 * GetRankingListPacketRes are exposed as read-only properties.
 */
using System;
using System.Collections.Generic;
using Packet;

public interface IHomepageService
{
    /// <summary>
    /// 重製日常每日獎勵
    /// </summary>
    void ResetReward();

    /// <summary>
    /// 是否顯示每日登入獎勵
    /// </summary>
    /// <returns></returns>
    bool ShouldShowReward();

    /// <summary>
    /// 領取每日登入獎勵
    /// </summary>
    /// <param name="resPacket"></param>
    void GetRewardItem( Action<GetMonsterTreasurePacketRes> resPacket );

    /// <summary>
    /// Stores a single parameterless callback for hint changes.
    /// </summary>
    void    SetHintCallback(Action callback);

    /// <summary>
    /// Returns the Hint record for one SystemIdEnum.
    /// </summary>
    Hint    GetHint(SystemIdEnum systemIdEnum);

    void    SendGetBannerPacket(Action<GetBannerPacketRes> callback);

    /// <summary>
    /// Counterpart to SendGetBannerPacket; it takes no argument, so it clears whatever banner
    /// callback is held.
    /// </summary>
    void    RemoveGetBannerCallback();


    bool    IsDailyRewardChecked { get; set; }  

    /// <summary>
    /// 取得功能系統的開關
    /// -1 -開
    /// 0 - 關閉
    /// 1-系統開啟時間
    /// 2-系統關閉時間
    /// </summary> 
    void    GetSystemCloseState(Action<List<int>> callback);

    bool IsSystemOpen(SystemIdEnum systemIdEnum);

    void    ResetSystemCloseType();

    #region 即將開啟的系統

    
    void    SendGetTreasureMonsterConditionPacket(Action<GetTreasureMonsterConditionPacketRes> callback);

    bool    IsShowHintNow(SystemIdEnum systemIdEnum);

    /// <summary>
    /// Returns a long for the given system.
    /// </summary>
    long    FindNextHint(SystemIdEnum systemIdEnum);

    /// <summary>
    /// This is the first of three SetupHints overloads. This one and the next take a show flag, and
    /// the next also takes an update flag. The third takes a show time and a finish time instead.
    /// </summary>
    void    SetupHints(SystemIdEnum systemIdEnum, bool bShow);

    void    SetupHints(SystemIdEnum systemIdEnum, bool bShow, bool bUpdate);

    void    SetupHints(SystemIdEnum systemIdEnum, System.DateTime showTime, System.DateTime finishedTime);

	bool    IsFirstTimeHomepage { get; set; }

	void GetBulletinUrl(Action<string> getCallback);
	#endregion

    #region 邀請碼

    //取得邀請資訊 
	void GetInviteInfo(Action<GetInviteInfoPacketRes> getCallback);

	/// <summary>
	/// This property is read-only here; the invite code is supplied through SendInviteCodeToServer.
	/// </summary>
	string  InvitedSomeoneCode { get; }

    //設置可以輸入的邀請碼
    List<ItemAmount> SetupInvitedRewardList { get; }

    //已經邀請的人數
    int     InvitedCount { get;}

    //已經達成的累計邀請獎勵
    int     InvitedAchievedCount { get; }

    //累計邀請獎勵列表
    List<InviteAchievedReward> InviteCountAchievedRewardList { get; }

    bool    IsInviteCodeRewardCanReceive();

	bool    IsAlreadyInputSomeoneInvitedCode();



    #endregion

    #region getsystemopen


    GameInfoData[] gameInfoData { get; }


    bool    IsGetSystemOpenStateSuccess { get; }

    bool    IsBannerShowNow { get; set; }
    #endregion

	#region newpacket2
	string				 BulletinUrl { get; }
	GetRankingListPacketRes GetRankingListPacketRes { get; }


	/// <summary>
	/// Submits the entered code, and the outcome arrives as a GetInviteRewardPacketRes.
	/// </summary>
	void SendInviteCodeToServer(string inviteCode, Action<Packet.GetInviteRewardPacketRes> callback);

	/// <summary>
	/// Claims one tier from InviteCountAchievedRewardList, identified by its InviteAchievedReward
	/// entry.
	/// </summary>
	void GetInvitedCountReward(InviteAchievedReward achievedData, Action<Packet.GetInviteAchievedRewardPacketRes> callback);
	/// <summary>
	/// The reward check is done by count rather than by reward entry.
	/// </summary>
	bool IsInvitedCountCanReward(int count);
	void UpdateInvitedCount();

	void SendCheckSystemSwitchPacket();

	void SendGetRankingListPacket(Action<GetRankingListPacketRes> callback);
	/// <summary>
	/// Paired with SendGetRankingListPacket to drop its callback.
	/// </summary>
	void ReleaseGetRankingListCallback();


	/// <summary>
	/// Matches GetRewardItem by packet type, since that method's callback takes
	/// GetMonsterTreasurePacketRes.
	/// </summary>
	void ReleaseGetMonsterTreasurePacketCallback();

	#endregion


	/// <summary>
	/// This callback takes no arguments, and ReleaseRefreshBannerCallback below clears it.
	/// </summary>
	void RegisterRefreshBannerCallback(Action callback);
	void ReleaseRefreshBannerCallback();

}
