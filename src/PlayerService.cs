/*
 * Exposes the player's profile, currencies and recovery timers as properties that are computed on
 * every read. Currency amounts live in the bag service, caps and bonuses come from tables loaded
 * through the data module, and timers compare stored times with the time module's clock. Setting a
 * currency writes only the difference into the bag, so no amount is kept in this class. AddExp is
 * the only place here that raises Level from exp, and it broadcasts the level-up through the event
 * module.
 */
using System;
using System.Linq;

/// <summary>
/// Player profile. Money and AP are the amounts of their packs in the bag.
/// </summary>
public class PlayerService : ServiceBase, IPlayerService
{
    public int playerId { get; set; }

    /// <summary>
    /// Every currency property follows this pattern. The getter reads the bag amount for a fixed
    /// item id, and the setter goes through SetItemAmount, which adds the difference. Example: with
    /// 100 money, setting Money = 70 adds -30 to the bag.
    /// </summary>
    public int Money
    {
        get { return GetItemAmount(Constants.ItemId.MONEY); }
        set { SetItemAmount(Constants.ItemId.MONEY, value); }
    }

    public int ECoin
    {
        get { return GetItemAmount(Constants.ItemId.SHOP_COIN); }
        set { SetItemAmount(Constants.ItemId.SHOP_COIN, value); }
    }

    public int AP
    {
        get { return GetItemAmount(Constants.ItemId.ACTION_POINT); }
        set { SetItemAmount(Constants.ItemId.ACTION_POINT, value); }
    }

    public int FriendPoint
    {
        get { return GetItemAmount(Constants.ItemId.FRIEND_POINT); }
        set { SetItemAmount(Constants.ItemId.FRIEND_POINT, value); }
    }

    public int Honor
    {
        get { return GetItemAmount(Constants.ItemId.HONOR_COIN); }
        set { SetItemAmount(Constants.ItemId.HONOR_COIN, value); }
    }

    public int Trial
    {
        get { return GetItemAmount(Constants.ItemId.TRIAL_COIN); }
        set { SetItemAmount(Constants.ItemId.TRIAL_COIN, value); }
    }

    public int Purify
    {
        get { return GetItemAmount(ParameterData.Find(ParameterEnum.COIN_ID_PURIFY)); }
        set { SetItemAmount(ParameterData.Find(ParameterEnum.COIN_ID_PURIFY), value); }
    }

    public int ArenaPoint
    {
        get { return GetItemAmount(Constants.ItemId.PVP_COIN); }
        set { SetItemAmount(Constants.ItemId.PVP_COIN, value); }
    }

    public int ArenaPointMax
    {
        get { return (int)ParameterData.Find(ParameterEnum.ARENA_MAX_PVP_COIN); }
    }

    public int InfiniteTicket
    {
        get { return GetItemAmount(Constants.ItemId.INFINITE_TICKET); }
        set { SetItemAmount(Constants.ItemId.INFINITE_TICKET, value); }
    }

    /// <summary>
    /// The AP cap of the player level.
    /// </summary>
    public int ApMax
    {
        // Level must have a row in the level table. GetLevelData returns null otherwise, and
        // reading maxAP on it then throws.
        get { return GetLevelData(Level).maxAP; }
    }

    public int Level { get; set; }

    public int Exp { get; set; }

    public int MaxExp
    {
        get { return GetPlayerExpMax(Level); }
    }

    /// <summary>
    /// The exp that fills the level, from the player level table; -1 past the table's end.
    /// </summary>
    public int GetPlayerExpMax(int level)
    {
        PlayerLevelData data = GetLevelData(level);
        // Example: with rows for levels 1 to 50, GetPlayerExpMax(51) finds no row and returns -1.
        // AddExp treats that as the end of the table.
        return data == null ? -1 : data.playerExp;
    }

    /// <summary>
    /// Filling a level raises the level, with the PlayerLevelUp event (old level, new level). Past
    /// the level table's end the exp stops growing.
    /// </summary>
    public void AddExp(int expValue)
    {
        int prevLevel = Level;
        // Exp is added before any check, even at the last level. With no next row the loop never
        // subtracts, so Exp can rise above MaxExp there. A negative expValue lowers Exp but never
        // lowers Level.
        Exp += expValue;
        // The MaxExp > 0 test stops on a missing row (-1) or a zero cost. Example: at Level 3 with
        // max 100 and Exp 80, adding 150 gives 230. Level 4 exists, so Exp becomes 130 and Level
        // becomes 4. If level 4's max is 200, the loop stops there.
        while (MaxExp > 0 && Exp >= MaxExp && GetPlayerExpMax(Level + 1) != -1)
        {
            Exp -= MaxExp;
            Level++;
        }
        if (Level != prevLevel)
        {
            // Only one event is sent per call. It carries the first and last level even when
            // several levels were gained at once.
            TeldatiaModuleManager.eventModule.Boardcast(TeldatiaEventType.PlayerLevelUp, prevLevel, Level);
        }
    }

    public string Nickname { get; set; }

    public int NicknameLength
    {
        get { return (int)ParameterData.Find(ParameterEnum.PLAYER_NAME_MAX_CHARACTER); }
    }

    public int SendGiftCount { get; set; }

    public int DeleteFriendCount { get; set; }

    /// <summary>
    /// The cap of the player level plus the raise of the VIP level.
    /// </summary>
    public int FriendsLimit
    {
        // Two lookups must both find rows: the current Level in the level table and vipLevel in
        // the VIP table. A null row makes this throw.
        get { return GetLevelData(Level).maxFriend + vipData.friendMaxUp; }
    }

    public string ip { get; set; }

    public int port { get; set; }

    public string inviteCode { get; set; }

    public string token { get; set; }

    public string sid { get; set; }

    public int serverId
    {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    /// <summary>
    /// When the next BP point is added, in server time.
    /// </summary>
    public long nextAddBpTime { get; set; }

    public int vipLevel { get; set; }

    public int oldVipLevel
    {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public int vipExp { get; set; }

    public VipData vipData
    {
        // Searches the loaded VIP table on every access and returns the first row whose vipLevel
        // matches, or null when no row does.
        get { return TeldatiaModuleManager.dataModule.LoadSourceData<VipData>().FirstOrDefault(x => x.vipLevel == vipLevel); }
    }

    public VipData vipNextData
    {
        get { throw new NotImplementedException(); }
    }

    public long playerIconID { get; set; }

    public string playerIconName
    {
        get { return GetLeaderData().icon; }
    }

    public string playerBattleIconName
    {
        get { return GetLeaderData().battleIcon; }
    }

    public string[] playerIconJob
    {
        get { return new string[] { GetLeaderData().jobType.iconAtlas, GetLeaderData().jobIconSprite }; }
    }

    public int playerIconLevel
    {
        get { return GetLeader().lv; }
    }

    public int playerIconStar
    {
        get { return GetLeader().starRank; }
    }

    public string[] GetBanWord()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<BanWord>().Select(x => x.word).ToArray();
    }

    /// <summary>
    /// Surnames of the random name table.
    /// </summary>
    public string[] GetRandomFirstName()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<RandomNameData>().Select(x => x.surname).ToArray();
    }

    public string[] GetRandomSecondName()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<RandomNameData>().Select(x => x.name).ToArray();
    }

    public bool HasToken()
    {
        return !string.IsNullOrEmpty(token);
    }

    public int Clover
    {
        get { return GetItemAmount(Constants.ItemId.CLOVER); }
        set { SetItemAmount(Constants.ItemId.CLOVER, value); }
    }

    public TimeSpan RecoverAp
    {
        get
        {
            if (AP >= ApMax)
                return TimeSpan.Zero;
            // RecoverAllAp is the time until full. Subtracting one interval for each point after
            // the next leaves the wait for the next point. Example: ApMax 100, AP 97, 300 s per
            // point, full in 14 min gives 14 min - 300 s * 2 = 4 min.
            TimeSpan left = RecoverAllAp - TimeSpan.FromSeconds(ParameterData.Find(ParameterEnum.AP_RECOVER_SEC) * (ApMax - AP - 1));
            return left > TimeSpan.Zero ? left : TimeSpan.Zero;
        }
    }

    public TimeSpan RecoverAllAp
    {
        get
        {
            TimeSpan left = TeldatiaModuleManager.apRecoverModule.GetMaxApDateTime() - TeldatiaModuleManager.timeModule.Now;
            return left > TimeSpan.Zero ? left : TimeSpan.Zero;
        }
    }

    public TimeSpan RecoverBp
    {
        // nextAddBpTime is in server milliseconds, so it is converted to local time before being
        // compared with Now. The infinite ticket time below is used as given.
        get { return RecoverNext(ArenaPoint, ArenaPointMax, TeldatiaModuleManager.timeModule.ConvertToLocalTime(nextAddBpTime)); }
    }

    public TimeSpan RecoverAllBp
    {
        get { return RecoverAll(ArenaPoint, ArenaPointMax, TeldatiaModuleManager.timeModule.ConvertToLocalTime(nextAddBpTime), TimeSpan.FromSeconds(ParameterData.Find(ParameterEnum.ARENA_PVP_COIN_ADD_TIME))); }
    }

    public TimeSpan RecoverIp
    {
        get { return RecoverNext(InfiniteTicket, vipData.maxInfiniteTicket, TeldatiaModuleManager.dataModule.infiniteService.NextAddTicketTime); }
    }

    public TimeSpan RecoverAllIp
    {
        get { return RecoverAll(InfiniteTicket, vipData.maxInfiniteTicket, TeldatiaModuleManager.dataModule.infiniteService.NextAddTicketTime, TimeSpan.FromMinutes(ParameterData.Find(ParameterEnum.INFINITE_RECOVER_MIN))); }
    }

    /// <summary>
    /// Time to the next point: zero when full or when that time has passed.
    /// </summary>
    private TimeSpan RecoverNext(int amount, int max, DateTime nextAddTime)
    {
        TimeSpan left = nextAddTime - TeldatiaModuleManager.timeModule.Now;
        return amount >= max || left < TimeSpan.Zero ? TimeSpan.Zero : left;
    }

    /// <summary>
    /// Time until full: the next point, then one interval for each point after it.
    /// </summary>
    private TimeSpan RecoverAll(int amount, int max, DateTime nextAddTime, TimeSpan interval)
    {
        TimeSpan next = RecoverNext(amount, max, nextAddTime);
        // Example: max 10, amount 7, next point in 90 s, interval 600 s gives 90 s + 600 s * 2 =
        // 1290 s. If the next time has passed while points are still missing, RecoverNext gives
        // zero, and so does this, however many points are missing.
        return next == TimeSpan.Zero ? TimeSpan.Zero : next + TimeSpan.FromTicks(interval.Ticks * (max - amount - 1));
    }

    private Packet.Partner GetLeader()
    {
        return TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(playerIconID);
    }

    private PartnerData GetLeaderData()
    {
        return TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(playerIconID);
    }

    private PlayerLevelData GetLevelData(int level)
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<PlayerLevelData>().FirstOrDefault(x => x.level == level);
    }

    private int GetItemAmount(long itemId)
    {
        return TeldatiaModuleManager.dataModule.bagService.FindByItemId(itemId).amount;
    }

    private void SetItemAmount(long itemId, int value)
    {
        // Sends only the difference to the bag. Setting the current value again adds zero, and
        // setting a lower value adds a negative amount.
        TeldatiaModuleManager.dataModule.bagService.AddItem(itemId, value - GetItemAmount(itemId));
    }
}
