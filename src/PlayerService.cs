using System;
using System.Linq;

/// <summary>
/// Player profile. Money and AP are the amounts of their packs in the bag.
/// </summary>
public class PlayerService : ServiceBase, IPlayerService
{
    public int playerId { get; set; }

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
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public int Honor
    {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public int Trial
    {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public int Purify
    {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public int ArenaPoint
    {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public int ArenaPointMax
    {
        get { throw new NotImplementedException(); }
    }

    public int InfiniteTicket
    {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    /// <summary>
    /// The AP cap of the player level.
    /// </summary>
    public int ApMax
    {
        get { return GetLevelData().maxAP; }
    }

    public int Level { get; set; }

    public int Exp { get; set; }

    public int MaxExp
    {
        get { throw new NotImplementedException(); }
    }

    public int GetPlayerExpMax(int level)
    {
        throw new NotImplementedException();
    }

    public void AddExp(int expValue)
    {
        throw new NotImplementedException();
    }

    public string Nickname { get; set; }

    public int NicknameLength
    {
        get { throw new NotImplementedException(); }
    }

    public int SendGiftCount { get; set; }

    public int DeleteFriendCount { get; set; }

    /// <summary>
    /// The cap of the player level plus the raise of the VIP level.
    /// </summary>
    public int FriendsLimit
    {
        get { return GetLevelData().maxFriend + vipData.friendMaxUp; }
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

    public int vipLevel { get; set; }

    public int oldVipLevel
    {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public int vipExp { get; set; }

    public VipData vipData
    {
        get { return TeldatiaModuleManager.dataModule.LoadSourceData<VipData>().FirstOrDefault(x => x.vipLevel == vipLevel); }
    }

    public VipData vipNextData
    {
        get { throw new NotImplementedException(); }
    }

    public long playerIconID { get; set; }

    public string playerIconName
    {
        get { throw new NotImplementedException(); }
    }

    public string playerBattleIconName
    {
        get { throw new NotImplementedException(); }
    }

    public string[] playerIconJob
    {
        get { throw new NotImplementedException(); }
    }

    public int playerIconLevel
    {
        get { throw new NotImplementedException(); }
    }

    public int playerIconStar
    {
        get { throw new NotImplementedException(); }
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
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public TimeSpan RecoverAp
    {
        get { throw new NotImplementedException(); }
    }

    public TimeSpan RecoverAllAp
    {
        get { throw new NotImplementedException(); }
    }

    public TimeSpan RecoverBp
    {
        get { throw new NotImplementedException(); }
    }

    public TimeSpan RecoverAllBp
    {
        get { throw new NotImplementedException(); }
    }

    public TimeSpan RecoverIp
    {
        get { throw new NotImplementedException(); }
    }

    public TimeSpan RecoverAllIp
    {
        get { throw new NotImplementedException(); }
    }

    private PlayerLevelData GetLevelData()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<PlayerLevelData>().FirstOrDefault(x => x.level == Level);
    }

    private int GetItemAmount(long itemId)
    {
        return TeldatiaModuleManager.dataModule.bagService.FindByItemId(itemId).amount;
    }

    private void SetItemAmount(long itemId, int value)
    {
        TeldatiaModuleManager.dataModule.bagService.AddItem(itemId, value - GetItemAmount(itemId));
    }
}
