/// <summary>
/// Kacha machine types as the server sends them; the values are those of
/// Constants.KachaPlayerPrefs.KachaType.
/// </summary>
public enum KachaType
{
	TYPE_ACTIVE_MONEY = 1,
	TYPE_NORMAL_ECOIN = 2,
	TYPE_FRIEND = 4,
	TYPE_NORMAL_ONETIME = 5,
	TYPE_NORMAL_ECOIN_NEW = 10,
	TYPE_FRIEND_NEW = 12,
}
