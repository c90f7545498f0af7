/// <summary>
/// Declares the player's account state as read-write properties: ID, currencies, level and
/// experience, nickname, friend counters, server connection fields, VIP level and icon ID. Caps and
/// derived values are get-only: ArenaPointMax, ApMax, MaxExp, FriendsLimit, the VIP data for the
/// current and next level, and the icon's name, job, level and star. AddExp and GetPlayerExpMax
/// cover experience growth. AP, BP and IP recovery each come as a pair of TimeSpans, one plain and
/// one marked All.
/// </summary>
public interface IPlayerService {
    int playerId { get; set; }

    int Money { get; set; }

    int ECoin { get; set; }

    int AP { get; set; }

    int FriendPoint { get; set; }

    int Honor { get; set; }

    int Trial { get; set; }

    int Purify { get; set; }

    int ArenaPoint { get; set; }

    int ArenaPointMax { get;}

    int InfiniteTicket { get; set; }

    int ApMax { get; }

    int Level { get; set; }

    int Exp { get; set; }

    int MaxExp{ get;}

    int GetPlayerExpMax(int level);

    void AddExp(int expValue);

    string Nickname { get; set; }

    int NicknameLength { get; }

    int SendGiftCount { get; set; }

    int DeleteFriendCount { get; set; }

    int FriendsLimit { get; }

    string ip { get; set; }

    int port { get; set; }

    string inviteCode { get; set;}

    string token { get; set;}

    string sid { get; set;}

    int serverId { get; set;}

    long nextAddBpTime { get; set; }

    int vipLevel { get; set; }

    int oldVipLevel { get; set; }

    int vipExp { get; set;}

    VipData vipData { get;}

    VipData vipNextData { get;}

    long playerIconID { get; set; }

    string playerIconName { get;}

    string playerBattleIconName { get;}

    string[] playerIconJob { get;}

    int playerIconLevel { get;}

    int playerIconStar { get;}

    string[] GetBanWord();

    string[] GetRandomFirstName();

    string[] GetRandomSecondName();

    bool HasToken();

    int  Clover { get; set; }

    System.TimeSpan RecoverAp { get; }

    System.TimeSpan RecoverAllAp { get; }

    System.TimeSpan RecoverBp { get; }

	System.TimeSpan RecoverAllBp { get; }

    System.TimeSpan RecoverIp { get; }

    System.TimeSpan RecoverAllIp { get; }
}
