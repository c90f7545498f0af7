using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Keeps this month's daily sign-in rewards and the serial login rewards with their states.
/// </summary>
public class DailyRewardService : ServiceBase, IDailyRewardService {

    public enum enumDailyRewardState {
        NotReceived,
        Received,
    }

    public class DailyRewardState {
        public int day;
        public enumDailyRewardState state;
        public ItemData item;
        public int amount;
    }

    public class SerialRewardState {
        public int count;
        public int month;
        public bool isReceived;
        public ItemData item;
        public int amount;
    }

    private List<DailyRewardState> dailyRewardStates = new List<DailyRewardState>();
    private List<SerialRewardState> serialRewardStates = new List<SerialRewardState>();
    private int serialLogingCount;

    public DailyRewardState GetDailyRewardData(int index) {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Returns null when no reward is set for that day.
    /// </summary>
    public DailyRewardState GetDailyRewardDataByDay(int iDay) {
        return dailyRewardStates.FirstOrDefault(x => x.day == iDay);
    }

    /// <summary>
    /// Returns null for an index outside the list.
    /// </summary>
    public SerialRewardState GetSerialRewardData(int index) {
        if (index < 0 || index >= serialRewardStates.Count) {
            return null;
        }

        return serialRewardStates[index];
    }

    public int GetMonthIndex() {
        throw new NotImplementedException();
    }

    public int GetMonth() {
        throw new NotImplementedException();
    }

    public int GetDailyRewardCount() {
        throw new NotImplementedException();
    }

    public int GetSerialLogingCount() {
        return serialLogingCount;
    }

    public int GetBackSignCount() {
        throw new NotImplementedException();
    }

    public void SetupBackSigngResPacket(int iIndex, DailyRewardPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public BackSignCostData[] GetBackSignCostData() {
        throw new NotImplementedException();
    }

    public void SetupDailyRewardStateResPackeet(DailyRewardListPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public void SetupReceiveDailyRewardItem(int iIndex, DailyRewardPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public void SetupReceiveSerialLogingReward(int iIndex, SerialLoginRewardPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public bool IsTodayReceived() {
        throw new NotImplementedException();
    }

    public void DailyRewardStateInit() {
        throw new NotImplementedException();
    }
}
