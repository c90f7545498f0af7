/// <summary>
/// Kacha machine types as the server sends them; the values are those of
/// Constants.KachaPlayerPrefs.KachaType. TYPE_NORMAL_ONETIME is the kind of draw that gives ten at
/// once (KachaPacket.type).
/// </summary>
public enum KachaType
{
	TYPE_ACTIVE_MONEY = 1,
	TYPE_NORMAL_ECOIN = 2,
	TYPE_FRIEND = 4,
	TYPE_NORMAL_ONETIME = KachaService.KACHA_TYPE_TEN,
	TYPE_NORMAL_ECOIN_NEW = 10,
	TYPE_FRIEND_NEW = 12,
}
