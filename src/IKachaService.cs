/*
 * Manages the Kacha machines. It merges init, version-check, data and per-type result packets into
 * local state. It answers questions about double, sale and free activity windows per kachaType,
 * and exposes chart rank and sale counters. Listeners subscribe to activity updates through
 * Register and Remove methods.
 */
using System;
using System.Collections.Generic;
using Packet;

public interface IKachaService
{
	List<KachaDetail> GetKachaList();
    int GetKachaVersion();
	bool IsFirstTopupStatus();
	bool HasSpecailKacha();
	void MergeKachaInitPacket(KachaInitPacket kachaInitPacket);
	void MergeKachaVerCheckPacketRes(KachaVerCheckPacketRes kachaVerCheckPacketRes);
	void MergeKachaGetDataPacketRes(KachaGetDataPacketRes kachaGetDataPacketRes);
	/// <summary>
	/// Unlike the other merge methods, this one also takes the kachaType the result belongs to.
	/// </summary>
	void MergeKachaPacketRes(KachaPacketRes kachaPacketRes, int kachaType); 

    bool IsDoubleActiveTime(int kachaType);
    /// <summary>
    /// Activity lookups here and below are keyed by an int kachaType.
    /// </summary>
    KachaDoubleActivity GetDoubleActivityNow(int kachaType);

    bool IsSaleActiveTime(int kachaType);
    KachaSaleActivity GetSaleActive(int kachaType);

    void RegisterUpdateActivityEvent(Action updateEvent);
    void RemoveUpdateActivityEvent(Action updateEvent);
    /// <summary>
    /// Clears every handler, unlike RemoveUpdateActivityEvent, which takes a specific one.
    /// </summary>
    void RemoveAllUpdateActivityEvent();

    bool HasCharts(); // 檢查目前卡匣是否包含排行榜
    KachaDetail KachaUsedMachine { get; set;} // 目前使用的卡匣
    int ChartRank { get; }
    long ChartsRankPoint { get; }
	int SaleCount { get; }
	int SaleTenCount { get; }

	// 滾動條使用
	void SaveVersionPacketRes(KachaVerCheckPacketRes versionRes);

	// for debug using
	void ClearData();
    bool HasFreeKacha();
	void UpdateKachaFreeTimer();

    bool IsShowActivity(KachaDetail kachaDetail);
}
