/*
 * Drives the infinite battle mode. It fetches info and rankings through callbacks, and it offers a
 * jump to a chosen stage. It holds the attack team as Partner ids and Partners. A battle runs
 * through a start, midway and end packet sequence. Stage data moves between current, last and next
 * properties. Bingo and purify rewards, opening/closing time and an hourly update are also part of
 * it.
 */
using Packet;
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IInfiniteBattleService
{

    int InfiniteSerialId { get; }

    DateTime NextAddTicketTime { get; }

    /// <summary>
    /// getState chooses which info is requested. The outcome arrives as an int through callback,
    /// when one is given.
    /// </summary>
    void GetInitInfo(InfiniteBattleService.InfoState getState, Action<int> callback = null);

    //週排名
    int WeekRank { get; }

    //週累積分數
    int WeekPoint { get; }


    //週累積關卡
    int WeekRound { get; }

    //累積時間
    int SpenTime { get; }

    //獲得週排行列表
    void GetRankList(Action<List<Packet.ChartsPlayerInfo>> callback);

    //獲得自己的歷史記錄
    void GetSelfRecord(Action<int> callback);

    Packet.InfinitePlayerInfo HistoryRecordInfo { get; }
    List<Packet.ChartsPlayerInfo> SelfRankList { get; }


    //序號服裡獨有的
    bool UseJump { get; set; }

    /// <summary>
    /// The selection is an int id that GetJumpData(int) resolves against JumpDataList.
    /// </summary>
    int JumpSelectId { get; set; }
    List<InfiniteRaidData> JumpDataList { get; }


    /// <summary>
    /// Checks one position in the jump list by index.
    /// </summary>
    bool CanJumpToThis(int index);

    InfiniteRaidData GetJumpData(int id);

    bool CanFightClick();

    /// <summary>
    /// The team is set as an array of partner ids; GetAttackTeamIds returns ids and AttackTeam
    /// exposes Partner objects.
    /// </summary>
    void SetupAttackTeam(long[] attackTeam);
    long[] GetAttackTeamIds();

    Partner[] AttackTeam { get; }

    /// <summary>
    /// Takes the chosen buff ids, and the result arrives as an int in battleCallback.
    /// </summary>
    void SendBattleStartPacket(List<long> buffIds,Action<int> battleCallback);

    long BattleId { get; }
    int BonusItemAmount { get; }

    InfiniteStageData infiniteStageData { get;  set; }
    InfiniteStageData lastInfiniteStageData { get; set; }

    //下一關的資訊
    InfiniteStageData nextInfiniteStageData { get; }

    int battleRankPoint { get; }
    /// <summary>
    /// battleRankPoint has no setter, so this method is the only way declared here to change it.
    /// </summary>
    void SetBattleRankPoint(int value);
    float battleRemainingTime { get; set; }
    bool battleResult { get; set; } 


    int currentMaxRound { get; }
    /// <summary>
    /// currentMaxRound is read-only, and this is its declared update path.
    /// </summary>
    void SetCurrentRound(int value);


    Packet.InfiniteBattleResultPacketRes infiniteBattleResultPacketRes{ get;}
    /// <summary>
    /// Sends the rank point earned so far and reports back with a bool.
    /// </summary>
    void SendBattleMidwayEndPacket(int rankPoint,Action<bool> battleCallback);


    void SendBattleMidwayStartPacket();

    /// <summary>
    /// Completion is signalled through a parameterless Action.
    /// </summary>
    void SendBattleEndPacket(Action battleCallback);


    bool IsClosed();


   //開啟 bingo 
   void GetBingoReward(int bingoId,int count,Action<int,List<int>> callback);


   //取得 bingo 的資料
   InfiniteBingo GetBingoData(int index);


   //取得下一個 link 的數值
   InfiniteBigonLinkRewardData GetNextBingoRewardInfo(int index);

   List<int> newPurifyIndex { get; }

   //最新淨化的獎勵
   Packet.Acquisition newPurifyReward { get; }

   //檢查是否可以淨化
   bool CanPurifyClick(int count);

   //取得關閉時間
   TimeSpan GetCloseSpanTime();


   bool IsOpening();

   //一個小時歸零
   void OneHourUpdate();




   /// <summary>
    /// 結算榜的資料
    /// </summary>
    /// <returns></returns>
    InfiniteRankData[] GetRankDataList();

    // 取得當前的怪物清單
    List<MonsterData> GetMonsterDataList(InfiniteStageData stageData);

    /// <summary>
    /// Returns the stage data used when UseJump is chosen.
    /// </summary>
    InfiniteStageData GetJumpStageData();

    //與取得當前關卡的推薦角色
    List<PartnerData> GetRecommendPartners(InfiniteStageData stageData);



    void GetRankingReward();

    bool newLink { get; }
    /// <summary>
    /// newLink is get-only while this count is settable.
    /// </summary>
    int newLinkCount { get; set; }

    bool CheckInfiniteBattleHint();



}
