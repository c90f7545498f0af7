using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's account details: names and their rules, and the requests that change the account.
/// </summary>
public static class AccountInfoManager
{
	/// <summary>
	/// The result of CheckNicknameRule for a name that may be sent.
	/// </summary>
	const int NicknameRulePassed = 1;

	/// <summary>
	/// A surname and a name, each taken at random from the random-name table.
	/// </summary>
	public static string GetRandomName()
	{
		RandomNameData[] names = TeldatiaModuleManager.dataModule.LoadSourceData<RandomNameData>();
		return names[UnityEngine.Random.Range(0, names.Length)].surname + names[UnityEngine.Random.Range(0, names.Length)].name;
	}

	/// <summary>
	/// Success when there is nothing to change (empty or the current name); otherwise the rule the
	/// name breaks, or NicknameRulePassed.
	/// </summary>
	public static int CheckNicknameRule(string nickname)
	{
		IPlayerService playerService = TeldatiaModuleManager.dataModule.playerService;
		if (string.IsNullOrEmpty(nickname) || nickname == playerService.Nickname)
			return (int)NM_Error.Success;
		if (nickname.Length > playerService.NicknameLength)
			return (int)NM_Error.NicknameTooLong;
		if (nickname.Contains(" ") || nickname.Contains("　"))
			return (int)NM_Error.CheckNicknameBlock;
		if (playerService.GetBanWord().Any(x => !string.IsNullOrEmpty(x) && nickname.Contains(x)))
			return (int)NM_Error.HasBanWord;
		return NicknameRulePassed;
	}

	/// <summary>
	/// The name is the player's once the server accepts it; the result tells whether it did.
	/// </summary>
	public static void SendChangeNicknamePacket(string nickname, Action<bool> result)
	{
		Packet.ChangeNicknamePacket packet = new Packet.ChangeNicknamePacket() { nickname = nickname };
		View.SendPacketToServer<Packet.ChangeNicknamePacketRes>(packet, resPacket =>
		{
			if (resPacket.errorCode == 0)
			{
				TeldatiaModuleManager.dataModule.playerService.Nickname = nickname;
			}
			else
			{
				NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), resPacket.errorCode);
			}
			result(resPacket.errorCode == 0);
		});
	}

	public static void SendExchangeCodePacket(string exchangeCode, Action<int> result)
	{
		Packet.ExchangeCodePacket packet = new Packet.ExchangeCodePacket() { exchangeCode = exchangeCode };
		View.SendPacketToServer<Packet.ExchangeCodePacketRes>(packet, resPacket => result(resPacket.errorCode), true);
	}

	public static void SendChangeLeaderPartnerPacket(long partnerId, Action<int> result)
	{
		Packet.ChangeLeaderPartnerPacket packet = new Packet.ChangeLeaderPartnerPacket() { partnerId = partnerId };
		View.SendPacketToServer<Packet.ChangeLeaderPartnerPacketRes>(packet, resPacket => result(resPacket.errorCode), true);
	}

	/// <summary>
	/// The account screen keeps nothing beyond the services' data.
	/// </summary>
	public static void ReleaseData()
	{
	}
}
