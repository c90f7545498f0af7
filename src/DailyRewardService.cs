/*
 * Builds the daily and the serial reward state lists from sheet data and the server's reply, then
 * updates them and the bag as rewards are claimed. DailyRewardStateInit requests the list, and
 * SetupDailyRewardStateResPackeet fills both lists from bit masks. The other Setup methods take
 * claim replies and mark one entry received. A claim adds the sheet's item amount to the bag only
 * when the reply's errorCode is 0 and the index exists.
 */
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
    private int monthIndex;
    private int backSignCount;

    public DailyRewardState GetDailyRewardData(int index) {
        // index is a position in the day-ordered list, not a day number; GetDailyRewardDataByDay
        // looks up by day.
        if (index < 0 || index >= dailyRewardStates.Count) {
            return null;
        }

        return dailyRewardStates[index];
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
        return monthIndex;
    }

    /// <summary>
    /// Uses the local clock's month, not the monthIndex from the server.
    /// </summary>
    public int GetMonth() {
        return TeldatiaModuleManager.timeModule.Now.Month;
    }

    public int GetDailyRewardCount() {
        // Counts days marked Received, back-signed days included.
        return dailyRewardStates.Count(x => x.state == enumDailyRewardState.Received);
    }

    public int GetSerialLogingCount() {
        return serialLogingCount;
    }

    public int GetBackSignCount() {
        return backSignCount;
    }

    public void SetupBackSigngResPacket(int iIndex, DailyRewardPacketRes resPacket) {
        if (resPacket.errorCode != 0) {
            return;
        }
        // The ticket is paid at the price of this back-sign before the count goes up.
        Pack cost = DailyRewardManager.Instance.GetBackSignNeedItemAmount();
        // The cost is removed by adding its amount as a negative number.
        dataModule.bagService.AddItem(cost.itemId, -cost.amount);
        backSignCount++;
        SetupReceiveDailyRewardItem(iIndex, resPacket);
    }

    public BackSignCostData[] GetBackSignCostData() {
        return dataModule.LoadSourceData<BackSignCostData>();
    }

    public void SetupDailyRewardStateResPackeet(DailyRewardListPacketRes resPacket) {
        // Bit n of signState is day n + 1 signed; bit n of serialLoginState is the (n + 1)th serial
        // reward of the month taken.
        monthIndex = resPacket.monthIndex;
        serialLogingCount = resPacket.loginCount;
        backSignCount = resPacket.backSignCount;
        // Only rows whose indexId matches monthIndex are used. For example, signState 5 (binary
        // 101) marks days 1 and 3 Received and day 2 NotReceived.
        dailyRewardStates = dataModule.LoadSourceData<DailyRewardData>().Where(x => x.indexId == monthIndex).OrderBy(x => x.day).Select(x => new DailyRewardState() {
            day = x.day,
            state = (resPacket.signState >> (x.day - 1) & 1) == 1 ? enumDailyRewardState.Received : enumDailyRewardState.NotReceived,
            item = x.item,
            amount = x.amount
        }).ToList();
        int month = GetMonth();
        // Rows are filtered by the local month, and the bit follows the position in the
        // days-sorted list, not the days value. With rewards at 3, 7 and 15 days, serialLoginState
        // 2 marks only the 7-day reward taken.
        serialRewardStates = dataModule.LoadSourceData<SerialLogingRewardData>().Where(x => x.month == month).OrderBy(x => x.days).Select((x, i) => new SerialRewardState() {
            count = x.days,
            month = x.month,
            isReceived = (resPacket.serialLoginState >> i & 1) == 1,
            item = x.item,
            amount = x.amount
        }).ToList();
    }

    public void SetupReceiveDailyRewardItem(int iIndex, DailyRewardPacketRes resPacket) {
        // The day's reward is the sheet's, so the bag takes it from there.
        DailyRewardState reward = GetDailyRewardData(iIndex);
        if (resPacket.errorCode != 0 || reward == null) {
            return;
        }
        // This is the list's own entry, so GetDailyRewardCount and IsTodayReceived see the change
        // at once.
        reward.state = enumDailyRewardState.Received;
        dataModule.bagService.AddItem(reward.item.id, reward.amount);
    }

    public void SetupReceiveSerialLogingReward(int iIndex, SerialLoginRewardPacketRes resPacket) {
        SerialRewardState reward = GetSerialRewardData(iIndex);
        if (resPacket.errorCode != 0 || reward == null) {
            return;
        }
        reward.isReceived = true;
        dataModule.bagService.AddItem(reward.item.id, reward.amount);
    }

    public bool IsTodayReceived() {
        // Looks up today's local day of the month; a day without a sheet row counts as not
        // received.
        DailyRewardState today = GetDailyRewardDataByDay(TeldatiaModuleManager.timeModule.Now.Day);
        return today != null && today.state == enumDailyRewardState.Received;
    }

    public void DailyRewardStateInit() {
        // The reply goes straight to SetupDailyRewardStateResPackeet, which replaces both lists.
        View.SendPacketToServer<DailyRewardListPacketRes>(new DailyRewardListPacket(), SetupDailyRewardStateResPackeet);
    }
}
