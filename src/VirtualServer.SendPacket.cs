/*
 * Dispatches each outgoing client packet to in-process handlers instead of a socket. A packet
 * whose class name starts with Album or Chat is first handed to albumServer or chatroomServer.
 * Every packet, forwarded or not, is then mapped by GamePacket.GetPacketType to a PacketType, and
 * a switch starts the matching handler coroutine through TeldatiaThread. Handlers pass their
 * replies to AddPacket later. The loopback and ping handlers at the end show two reply styles:
 * echoing the request object, or building a new reply from one of its fields.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
using LitJson;
using ICSharpCode.SharpZipLib.GZip;
public partial class VirtualServer : INetwork
{
	/// <summary>
	/// Routes one outgoing client packet to the simulated server. Every reply except the hint
	/// broadcast comes from a coroutine, so no reply exists yet when this method returns.
	/// </summary>
	public void SendPacket(object packet)
	{
		// The prefix checks form one chain, so only the first matching prefix applies. The
		// Cobattle branch ends the chain early, so a name starting with "Cobattle" skips the Album
		// and Chat checks.
		if (packet.GetType().Name.StartsWith("Cobattle")) {
		

		}else if(packet.GetType().Name.StartsWith("Album")){ 
			 // Forwarding does not return from this method. Album and Chat packets still continue
			 // to the switch below.
			 albumServer.SendPacket (packet);
		}else if(packet.GetType().Name.StartsWith("Chat")){ 
			// chatroomServer gets the same object reference that the switch below later casts.
			// Nothing is copied in between.
			chatroomServer.SendPacket(packet);
		}
		// The switch depends only on GetPacketType and not on the name prefixes above. A forwarded
		// packet whose type is also listed here is handled twice.
		PacketType type = GamePacket.GetPacketType(packet);
		// packet must not be null, because the prefix checks above call packet.GetType() first and
		// would throw. Each case label picks both the handler and the static cast type, so a case
		// and its cast must name the same packet class.
		switch(type)
		{
		// Each handler is an iterator method. Calling it only builds the enumerator, and none of
		// its body runs until TeldatiaThread.Start steps it. The `as` cast gives null when the
		// runtime type differs from the type named in the case, and the handler then receives null
		// instead of failing here.
		case PacketType.LoginPacket:
			// Every case starts a new coroutine and returns at once. Two requests of the same type
			// sent back to back run as two independent handlers, and nothing here waits for the
			// first or orders their replies.
			TeldatiaThread.Start(OnLoginPacket(packet as Packet.LoginPacket));
			break;
		case PacketType.AddExpByItemPacket:
			TeldatiaThread.Start(OnAddExpByItemPacket(packet as Packet.AddExpByItemPacket));
			break;
		case PacketType.StarRankUpPacket:
			// StarRankUpPacket has its own handler, separate from the talent node star-rank case
			// below. The two share no code in this switch.
			TeldatiaThread.Start(OnStarRankUpPacket(packet as Packet.StarRankUpPacket));
			break;
		case PacketType.UpgradeTalentNodePacket:
			TeldatiaThread.Start(OnUpgradeTalentNodePacket(packet as Packet.UpgradeTalentNodePacket));
			break;
		case PacketType.UpgradeTalentNodeStarRankPacket:
			TeldatiaThread.Start(OnUpgradeTalentNodeStarRankPacket(packet as Packet.UpgradeTalentNodeStarRankPacket));
			break;
		case PacketType.ResetTalentTreePacket:
			TeldatiaThread.Start(OnResetTalentTreePacket(packet as Packet.ResetTalentTreePacket));
			break;
		case PacketType.ChangeEquipmentPacket:
			TeldatiaThread.Start(OnChangeEquipmentPacket(packet as Packet.ChangeEquipmentPacket));
			break;
		case PacketType.ForgeEquipmentPacket:
			TeldatiaThread.Start(OnForgeEquipmentPacket(packet as Packet.ForgeEquipmentPacket));
			break;
		case PacketType.EquipmentEvolvePacket:
			TeldatiaThread.Start(OnEquipmentEvolvePacket(packet as Packet.EquipmentEvolvePacket));
			break;
		case PacketType.MixEquipmentPacket:
			TeldatiaThread.Start(OnMixEquipmentPacket(packet as Packet.MixEquipmentPacket));
			break;
		case PacketType.InlaidGemPacket:
			TeldatiaThread.Start(OnInlaidGemPacket(packet as Packet.InlaidGemPacket));
			break;
		case PacketType.ChangeTreasurePacket:
			TeldatiaThread.Start(OnChangeTreasurePacket(packet as Packet.ChangeTreasurePacket));
			break;
		case PacketType.ChangeHolyTreasurePacket:
			TeldatiaThread.Start(OnChangeHolyTreasurePacket(packet as Packet.ChangeHolyTreasurePacket));
			break;
		// MixPacket is matched but starts nothing, so it ends like the default branch: no
		// coroutine and no reply from this method. MixEquipmentPacket above is a different type
		// and does get a handler.
		case PacketType.MixPacket:
			break;
		case PacketType.MailListPacket:
			TeldatiaThread.Start(OnMailListPacket(packet as Packet.MailListPacket));
			break;
		case PacketType.GetMailAmountPacket:
			TeldatiaThread.Start(OnGetMailAmountPacket(packet as Packet.GetMailAmountPacket));
			break;
		case PacketType.ReadMailPacket:
			TeldatiaThread.Start(OnReadMailPacket(packet as Packet.ReadMailPacket));
			break;
		case PacketType.DeleteMailPacket:
			TeldatiaThread.Start(OnDeleteMailPacket(packet as Packet.DeleteMailPacket));
			break;
		case PacketType.ReceiveMailAttachmentPacket:
			// The handler name drops the word Mail: OnReceiveAttachmentPacket answers
			// ReceiveMailAttachmentPacket. GetAllMailAttachmentPacket, further down, has its own
			// handler.
			TeldatiaThread.Start(OnReceiveAttachmentPacket(packet as Packet.ReceiveMailAttachmentPacket));
			break;
		case PacketType.DailyRewardListPacket:
			TeldatiaThread.Start(OnDailyRewardListPacket(packet as Packet.DailyRewardListPacket));
			break;
		case PacketType.DailyRewardPacket:
			TeldatiaThread.Start(OnDailyRewardPacket(packet as Packet.DailyRewardPacket));
			break;
		case PacketType.SerialLoginRewardPacket:
			// The handler name is spelled "Loging", not "Login". Keep that spelling when searching
			// for it.
			TeldatiaThread.Start(OnSerialLogingRewardPacket(packet as Packet.SerialLoginRewardPacket));
			break;
		case PacketType.BattlePacket:
			// Each battle flow in this switch has its own packet types and handlers: plain battle
			// and result here, then AngelEye boss battles, mine rob battles, arena fights, trial
			// tower battles and infinite battles below. A result packet of one flow never reaches
			// another flow's handler.
			TeldatiaThread.Start(OnBattlePacket(packet as Packet.BattlePacket));
			break;
		case PacketType.GetBattleHelperListPacket:
			TeldatiaThread.Start(OnGetBattleHelperListPacket(packet as Packet.GetBattleHelperListPacket));
			break;
		case PacketType.BattleResultPacket:
			// The battle result starts its own coroutine, independent of the BattlePacket one.
			// Nothing in this method links a result to the battle before it.
			TeldatiaThread.Start(OnBattleResultPacket(packet as Packet.BattleResultPacket));
			break;
		case PacketType.FindKingdomPacket:
			TeldatiaThread.Start(OnFindKingdomPacket(packet as Packet.FindKingdomPacket));
			break;
		case PacketType.FindCountryPacket:
			TeldatiaThread.Start(OnFindCountryPacket(packet as Packet.FindCountryPacket));
			break;
		case PacketType.UseCdClearPacket:
			TeldatiaThread.Start(OnUseCdClearPacket(packet as Packet.UseCdClearPacket));
			break;
		case PacketType.ResetProgressPacket:
			TeldatiaThread.Start(OnResetProgressPacket(packet as Packet.ResetProgressPacket));
			break;
		case PacketType.MissionProgressInitPacket:
			TeldatiaThread.Start(OnMissionProgressInitPacket(packet as Packet.MissionProgressInitPacket));
			break;
		case PacketType.FindNodePacket:
			TeldatiaThread.Start(OnFindNodePacket(packet as Packet.FindNodePacket));
			break;
		case PacketType.FindMissionListPacket:
			TeldatiaThread.Start(OnFindMissionListPacket(packet as Packet.FindMissionListPacket));
			break;
		case PacketType.AngelEyeSelectCountryPacket:
			TeldatiaThread.Start(OnAngelEyeSelectCountryPacket(packet as Packet.AngelEyeSelectCountryPacket));
			break;
		case PacketType.AngelEyeGetGridPacket:
			TeldatiaThread.Start(OnAngelEyeGetGridPacket(packet as Packet.AngelEyeGetGridPacket));
			break;
		case PacketType.AngelEyeStartPacket:
			TeldatiaThread.Start(OnAngelEyeStartPacket(packet as Packet.AngelEyeStartPacket));
			break;
		case PacketType.AngelEyeFinishPacket:
			TeldatiaThread.Start(OnAngelEyeFinishPacket(packet as Packet.AngelEyeFinishPacket));
			break;
		case PacketType.AngelEyeSpeedUpPacket:
			TeldatiaThread.Start(OnAngelEyeSpeedUpPacket(packet as Packet.AngelEyeSpeedUpPacket));
			break;
		case PacketType.AngelEyeGetRewardPacket:
			TeldatiaThread.Start(OnAngelEyeGetRewardPacket(packet as Packet.AngelEyeGetRewardPacket));
			break;
		case PacketType.AngelEyeGetBossHPPacket:
			TeldatiaThread.Start(OnAngelEyeGetBossHPPacket(packet as Packet.AngelEyeGetBossHPPacket));
			break;
		case PacketType.AngelEyeBossBattlePacket:
			TeldatiaThread.Start(OnAngelEyeBossBattlePacket(packet as Packet.AngelEyeBossBattlePacket));
			break;
		case PacketType.AngelEyeBossBattleResultPacket:
			TeldatiaThread.Start(OnAngelEyeBossBattleResultPacket(packet as Packet.AngelEyeBossBattleResultPacket));
			break;
		case PacketType.MineListPacket:
			TeldatiaThread.Start(OnMineListPacket(packet as Packet.MineListPacket));
			break;
		case PacketType.MineStartMiningPacket:
			TeldatiaThread.Start(OnMineStartMiningPacket(packet as Packet.MineStartMiningPacket));
			break;
		case PacketType.MineGuarderListPacket:
			TeldatiaThread.Start(OnMineGuarderListPacket(packet as Packet.MineGuarderListPacket));
			break;
		case PacketType.MineSelectGuarderPacket:
			TeldatiaThread.Start(OnMineSelectGuarderPacket(packet as Packet.MineSelectGuarderPacket));
			break;
		case PacketType.MineRewardPacket:
			TeldatiaThread.Start(OnMineRewardPacket(packet as Packet.MineRewardPacket));
			break;
		case PacketType.MineRobInfoPacket:
			TeldatiaThread.Start(OnMineRobInfoPacket(packet as Packet.MineRobInfoPacket));
			break;
		case PacketType.MineRobBattlePacket:
			TeldatiaThread.Start(OnMineRobBattlePacket(packet as Packet.MineRobBattlePacket));
			break;
		case PacketType.MineRobBattleResultPacket:
			TeldatiaThread.Start(OnMineRobBattleResultPacket(packet as Packet.MineRobBattleResultPacket));
			break;
		case PacketType.MineDiaryPacket:
			TeldatiaThread.Start(OnMineDiaryPacket(packet as Packet.MineDiaryPacket));
			break;
		case PacketType.UseItemPacket:
			TeldatiaThread.Start(OnUseItemPacket(packet as Packet.UseItemPacket));
			break;
		case PacketType.UseSynthesisGemPacket:
			TeldatiaThread.Start(OnUseSynthesisGemPacket(packet as Packet.UseSynthesisGemPacket));
			break;
		case PacketType.ChangeNicknamePacket:
			TeldatiaThread.Start(OnChangeNicknamePacket(packet as Packet.ChangeNicknamePacket));
			break;
		case PacketType.GetBannerPacket:
			TeldatiaThread.Start(OnGetBannerPacket(packet as Packet.GetBannerPacket));
			break;
		// This is the only case that runs its handler directly instead of through TeldatiaThread.
		// Its work happens inside this call, before SendPacket returns.
		case PacketType.HintPacketBc:
			// SendHintPacketBc takes no argument, so nothing from the packet reaches it, as with
			// the cash backend and feast broadcast cases.
			SendHintPacketBc();
			break;
		case PacketType.GetMonsterTreasurePacket:
			TeldatiaThread.Start(OnGetMonsterTreasurePacket(packet as Packet.GetMonsterTreasurePacket));
			break;
		case PacketType.CheckSystemSwitchPacket:
			TeldatiaThread.Start(OnCheckSystemSwitchPacket(packet as Packet.CheckSystemSwitchPacket));
			break;
		case PacketType.GetTreasureMonsterConditionPacket:
			TeldatiaThread.Start(OnGetTreasureMonsterConditionPacket(packet as Packet.GetTreasureMonsterConditionPacket));
			break;
		case PacketType.GetRankingListPacket:
			TeldatiaThread.Start(OnGetRankingListPacket(packet as Packet.GetRankingListPacket));
			break;
		case PacketType.ExchangeCodePacket:
			TeldatiaThread.Start(OnExchangeCodePacket(packet as Packet.ExchangeCodePacket));
			break;
		case PacketType.GetBulletinUrlPacket:
			// The handler name drops Url: OnGetBulletinPacket answers GetBulletinUrlPacket.
			TeldatiaThread.Start(OnGetBulletinPacket(packet as Packet.GetBulletinUrlPacket));
			break;
		case PacketType.GetInviteInfoPacket:
			TeldatiaThread.Start(OnGetInviteInfoPacket(packet as Packet.GetInviteInfoPacket));
			break;
		case PacketType.GetInviteRewardPacket:
			TeldatiaThread.Start(OnGetInviteRewardPacket(packet as Packet.GetInviteRewardPacket));
			break;
		case PacketType.GetInviteAchievedRewardPacket:
			// The handler spells Invited where the packet type says Invite. Search for
			// OnGetInvitedAchievedRewardPacket.
			TeldatiaThread.Start(OnGetInvitedAchievedRewardPacket(packet as Packet.GetInviteAchievedRewardPacket));
			break;
		case PacketType.GetInviteAchievedCountPacket:
			TeldatiaThread.Start(OnGetInviteAchievedCountPacket(packet as Packet.GetInviteAchievedCountPacket));
			break;			
		case PacketType.ChartsGetActivityPacket:
			TeldatiaThread.Start(OnChartsGetActivityPacket(packet as Packet.ChartsGetActivityPacket));
			break;
		case PacketType.ChartsGetMyContributionPacket:
			TeldatiaThread.Start(OnChartsGetMyContributionPacket(packet as Packet.ChartsGetMyContributionPacket));
			break;
		case PacketType.ChartsGetActivityRewardListPacket:	
			TeldatiaThread.Start(OnChartsGetActivityRewardListPacket(packet as Packet.ChartsGetActivityRewardListPacket));
			break;
		case PacketType.ChartsGetExchangeListPacket:
			TeldatiaThread.Start(OnChartsGetExchangeListPacket(packet as Packet.ChartsGetExchangeListPacket));
			break;
		case PacketType.ChartsExchangeRewardPacket:
			TeldatiaThread.Start(OnChartsExchangeRewardPacket(packet as Packet.ChartsExchangeRewardPacket));
			break;
		case PacketType.GetChartsPacket:
			// GetChartsPacket has its own handler. InfiniteGetChartsPacket and the Charts activity
			// packets above go to different ones.
			TeldatiaThread.Start(OnGetChartsPacket(packet as Packet.GetChartsPacket));
			break;
		case PacketType.KachaPacket:
			TeldatiaThread.Start(OnKachaPacket(packet as Packet.KachaPacket));
			break;
		case PacketType.KachaVerCheckPacket:
			TeldatiaThread.Start(OnKachaVerCheckPacket(packet as Packet.KachaVerCheckPacket));
			break;
		case PacketType.KachaGetDataPacket:
			TeldatiaThread.Start(OnKachaGetDataPacket(packet as Packet.KachaGetDataPacket));
			break;
		case PacketType.ArenaInfoInitPacket:
			TeldatiaThread.Start(OnArenaInfoInitPacket(packet as Packet.ArenaInfoInitPacket));
			break;
		case PacketType.ArenaGetMatchListPacket:
			// Getting the arena match list and refreshing it are two types with two handlers. The
			// refresh case is further down.
			TeldatiaThread.Start(OnArenaGetMatchListPacket(packet as Packet.ArenaGetMatchListPacket));
			break;
		case PacketType.ArenaGetRankingListPacket:
			// The request type is ArenaGetRankingListPacket, but the handler that answers it is
			// OnArenaGetTopTenListPacket.
			TeldatiaThread.Start(OnArenaGetTopTenListPacket(packet as Packet.ArenaGetRankingListPacket));
			break;
		case PacketType.ArenaGetPlayerInfoPacket:
			TeldatiaThread.Start(OnArenaGetPlayerInfoPacket(packet as Packet.ArenaGetPlayerInfoPacket));
			break;
		case PacketType.ArenaStartFightPacket:
			TeldatiaThread.Start(OnArenaStartFightPacket(packet as Packet.ArenaStartFightPacket));
			break;
		case PacketType.ArenaEndFightPacket:
			TeldatiaThread.Start(OnArenaEndFightPacket(packet as Packet.ArenaEndFightPacket));
			break;
		case PacketType.ArenaSetDefeatTeamPacket:
			TeldatiaThread.Start(OnArenaSetDefeatTeamPacket(packet as Packet.ArenaSetDefeatTeamPacket));
			break;
		case PacketType.ArenaRefreshMatchListPacket:
			TeldatiaThread.Start(OnArenaRefreshMatchListPacket(packet as Packet.ArenaRefreshMatchListPacket));
			break;	
		case PacketType.BuyMoneyPacket:
			TeldatiaThread.Start(OnBuyMoneyPacket(packet as Packet.BuyMoneyPacket));
			break;
		case PacketType.BuyApPacket:
			TeldatiaThread.Start(OnBuyApPacket(packet as Packet.BuyApPacket));
			break;
		case PacketType.BuyBpPacket:
			TeldatiaThread.Start(OnBuyBpPacket(packet as Packet.BuyBpPacket));
			break;
		case PacketType.TrialTowerGetInfoPacket:
			TeldatiaThread.Start(OnTrialTowerGetInfoPacket(packet as Packet.TrialTowerGetInfoPacket));
			break;
		case PacketType.TrialTowerStartBattlePacket:
			TeldatiaThread.Start(OnTrialTowerStartBattlePacket(packet as Packet.TrialTowerStartBattlePacket));
			break;
		case PacketType.TrialTowerEndBattlePacket:
			TeldatiaThread.Start(OnTrialTowerEndBattlePacket(packet as Packet.TrialTowerEndBattlePacket));
			break;
		case PacketType.TrialTowerGetEnemyPacket:
			// The handler name ends in a lowercase packet, as in OnTrialTowerGetEnemypacket. C#
			// names are case-sensitive, so a search with a capital P will not find it.
			TeldatiaThread.Start(OnTrialTowerGetEnemypacket(packet as Packet.TrialTowerGetEnemyPacket));
			break;
		case PacketType.TrialTowerStartSearchPacket:
			TeldatiaThread.Start(OnTrialTowerStartSearchPacket(packet as Packet.TrialTowerStartSearchPacket));
			break;	
		case PacketType.TrialTowerResetPacket:	
			TeldatiaThread.Start(OnTrialTowerResetPacket(packet as Packet.TrialTowerResetPacket));
			break;
		case PacketType.TrialTowerGetFloorRewardPacket:
			TeldatiaThread.Start(OnTrialTowerGetFloorRewardPacket(packet as Packet.TrialTowerGetFloorRewardPacket));
			break;
		case PacketType.TrialTowerRewardEndPacket:	
			// The handler name inserts Get: OnTrialTowerGetRewardEndPacket answers
			// TrialTowerRewardEndPacket. The search reward case below follows the same pattern.
			TeldatiaThread.Start(OnTrialTowerGetRewardEndPacket(packet as Packet.TrialTowerRewardEndPacket));
			break;
		case PacketType.TrialTowerSearchRewardPacket:	
			TeldatiaThread.Start(OnTrialTowerGetSearchRewardPacket(packet as Packet.TrialTowerSearchRewardPacket));
			break;
		case PacketType.StoreVerCheckPacket:
			TeldatiaThread.Start(OnStoreVerCheckPacket(packet as Packet.StoreVerCheckPacket));
			break;
		case PacketType.GetStorePacket:
			TeldatiaThread.Start(OnGetStorePacket(packet as Packet.GetStorePacket));
			break;
		case PacketType.RefreshGoodsPacket:
			TeldatiaThread.Start(OnRefreshGoodsPacket(packet as Packet.RefreshGoodsPacket));
			break;
		case PacketType.BuyGoodsPacket:
			TeldatiaThread.Start(OnBuyGoodsPacket(packet as Packet.BuyGoodsPacket));
			break;
		case PacketType.InfiniteInitPacket:
			TeldatiaThread.Start(OnInfiniteInitPacket(packet as Packet.InfiniteInitPacket));	
			break;
		// "Tiekct" is the spelling in both the enum member and the packet class. The handler name
		// spells "Ticket" correctly.
		case PacketType.InfiniteBuyTiekctPacket:
			TeldatiaThread.Start(OnInfiniteBuyTicketPacket(packet as Packet.InfiniteBuyTiekctPacket));
			break;
		case PacketType.InfiniteGetChartsPacket:
			TeldatiaThread.Start(OnInfiniteGetChartsPacket(packet as Packet.InfiniteGetChartsPacket));
			break;
		case PacketType.InfiniteBattlePacket:
			// This call resolves to the overload that takes Packet.InfiniteBattlePacket. The
			// half-battle and battle-result cases further down reach other overloads of the same
			// name.
			TeldatiaThread.Start(OnInfiniteBattlePacket(packet as Packet.InfiniteBattlePacket));
			break;
		case PacketType.InfiniteGetPlayerChartsPacket:
			TeldatiaThread.Start(OnInfiniteGetPlayerChartsPacket(packet as Packet.InfiniteGetPlayerChartsPacket));
			break;
		case PacketType.InfinitePurifyInitPacket:
			// Purify requests are answered by the Bingo handlers. Renaming either side means
			// updating these two cases together.
			TeldatiaThread.Start(OnBingoInitPacket(packet as Packet.InfinitePurifyInitPacket));
			break;
		case PacketType.InfinitePurifyPacket:
			TeldatiaThread.Start(OnBingoPacket(packet as Packet.InfinitePurifyPacket));
			break;
		case PacketType.InfiniteHalfBattleResultPacket:
			// Unlike the full battle result, the half-battle result has its own handler name and
			// does not use the OnInfiniteBattlePacket overloads.
			TeldatiaThread.Start(OnInfiniteHalfBattleResultPacket(packet as Packet.InfiniteHalfBattleResultPacket));
			break;
		case PacketType.InfiniteHalfBattlePacket:
			// Three packet types share the OnInfiniteBattlePacket name. The compiler picks the
			// overload from the cast's static type, not from the packet's runtime type.
			TeldatiaThread.Start(OnInfiniteBattlePacket(packet as Packet.InfiniteHalfBattlePacket));
			break;
		case PacketType.InfiniteBattleResultPacket:
			// Even when this cast gives null, the call still binds to the
			// InfiniteBattleResultPacket overload, because the overload is chosen at compile time.
			TeldatiaThread.Start(OnInfiniteBattlePacket(packet as Packet.InfiniteBattleResultPacket));
			break;
		case PacketType.SetTutorialProgressPacket:
			TeldatiaThread.Start(OnSetTutorialProgressPacket(packet as Packet.SetTutorialProgressPacket));
			break;
		case PacketType.GetAchievementStatePacket:
			TeldatiaThread.Start(OnGetAchievementStatePacket(packet as Packet.GetAchievementStatePacket));
			break;
		case PacketType.CashVerCheckPacket:
			// Each of the five Cash request types passes its own packet to its handler. The
			// backend-to-client case below starts one that receives nothing.
			TeldatiaThread.Start(OnCashVerCheckPacket(packet as Packet.CashVerCheckPacket));
			break;
		case PacketType.CashGetBasicInfoPacket:
			TeldatiaThread.Start(OnCashGetBasicInfoPacket(packet as Packet.CashGetBasicInfoPacket));
			break;
		case PacketType.CashGetGoodsListPacket:
			TeldatiaThread.Start(OnCashGetGoodsListPacket(packet as Packet.CashGetGoodsListPacket));
			break;
		case PacketType.CashBuyPacket:
			TeldatiaThread.Start(OnCashBuyPacket(packet as Packet.CashBuyPacket));
			break;
		case PacketType.CashGetTimeLeftPacket:
			TeldatiaThread.Start(OnCashGetTimeLeftPacket(packet as Packet.CashGetTimeLeftPacket));
			break;
		case PacketType.VipBuyRewardPacket:
			TeldatiaThread.Start(OnVipBuyRewardPacket(packet as Packet.VipBuyRewardPacket));
			// Both VIP cases pass their packets on to handlers. PlayerService.vipData reads the
			// VIP table through the data module, and this switch does not touch it.
			break;
		case PacketType.VipGetInfoPacket:
			TeldatiaThread.Start(OnVipGetInfoPacket(packet as Packet.VipGetInfoPacket));
			break;
		case PacketType.CashInfoFromBackendToClientPacket:
			// This handler takes no argument, so nothing from the incoming packet reaches it.
			TeldatiaThread.Start(OnCashInfoFromBackendToClientPacket());
			break;
		case PacketType.LeagueCreatePacket:
			TeldatiaThread.Start(OnLeagueCreatePacket(packet as Packet.LeagueCreatePacket));
			break;
		case PacketType.LeagueGetListPacket:
			TeldatiaThread.Start(OnLeagueGetListPacket(packet as Packet.LeagueGetListPacket));
			break;
		case PacketType.LeagueSearchPacket:
			// The handler name adds List: OnLeagueSearchListPacket answers LeagueSearchPacket. It
			// is separate from the LeagueGetListPacket case above.
			TeldatiaThread.Start(OnLeagueSearchListPacket(packet as Packet.LeagueSearchPacket));
			break;
		case PacketType.LeagueJoinPacket:
			TeldatiaThread.Start(OnLeagueJoinPacket(packet as Packet.LeagueJoinPacket));
			break;
		case PacketType.LeagueCancelJoinPacket:
			TeldatiaThread.Start(OnLeagueCancelJoinPacket(packet as Packet.LeagueCancelJoinPacket));
			break;
		case PacketType.LeagueGetInfomationPacket:
			// Infomation is spelled the same way in the enum member, the packet class and the
			// handler. A rename has to change all three together.
			TeldatiaThread.Start(OnLeagueGetInfomationPacket(packet as Packet.LeagueGetInfomationPacket));
			break;
		case PacketType.LeagueDisbandPacket:
			TeldatiaThread.Start(OnLeagueDisbandPacket(packet as Packet.LeagueDisbandPacket));
			break;
		case PacketType.LeagueAppointVicePresidentPacket:
			TeldatiaThread.Start(OnLeagueAppointVicePresidentPacket(packet as Packet.LeagueAppointVicePresidentPacket));
			break;
		case PacketType.LeagueDismissVicePresidentPacket:
			TeldatiaThread.Start(OnLeagueDismissVicePresidentPacket(packet as Packet.LeagueDismissVicePresidentPacket));
			break;
		case PacketType.LeagueExitPacket:
			TeldatiaThread.Start(OnLeagueExitPacket(packet as Packet.LeagueExitPacket));
			break;
		case PacketType.LeagueTransferPresidentPacket:
			TeldatiaThread.Start(OnLeagueTransferPresidentPacket(packet as Packet.LeagueTransferPresidentPacket));
			break;
		case PacketType.LeagueJoinListPacket:
			// The join list and join answer cases are separate from LeagueJoinPacket and
			// LeagueCancelJoinPacket above. Each of these four types has its own handler.
			TeldatiaThread.Start(OnLeagueJoinListPacket(packet as Packet.LeagueJoinListPacket));
			break;
		case PacketType.LeagueJoinAnswerPacket:
			TeldatiaThread.Start(OnLeagueJoinAnswerPacket(packet as Packet.LeagueJoinAnswerPacket));
			break;
		case PacketType.LeagueGetMemberListPacket:
			TeldatiaThread.Start(OnLeagueGetMemberListPacket(packet as Packet.LeagueGetMemberListPacket));
			break;
		case PacketType.LeagueRemoveMemberPacket:
			TeldatiaThread.Start(OnLeagueRemoveMemberPacket(packet as Packet.LeagueRemoveMemberPacket));
			break;
		case PacketType.LeagueGetResearchListPacket:
			TeldatiaThread.Start(OnLeagueGetResearchListPacket(packet as Packet.LeagueGetResearchListPacket));
			break;
		case PacketType.LeagueStudyResearchPacket:
			TeldatiaThread.Start(OnLeagueStudyResearchPacket(packet as Packet.LeagueStudyResearchPacket));
			break;
		case PacketType.LeagueWorshipPacket:
			TeldatiaThread.Start(OnLeagueWorshipPacket(packet as Packet.LeagueWorshipPacket));
			break;
		case PacketType.LeagueGetTaskListPacket:
			TeldatiaThread.Start(OnLeagueGetTaskListPacket(packet as Packet.LeagueGetTaskListPacket));
			break;
		case PacketType.LeagueExecuteTaskPacket:
			TeldatiaThread.Start(OnLeagueExecuteTaskPacket(packet as Packet.LeagueExecuteTaskPacket));
			break;
		case PacketType.LeagueEditDescriptionPacket:
			TeldatiaThread.Start(OnLeagueEditDescriptionPacket(packet as Packet.LeagueEditDescriptionPacket));
			break;
		case PacketType.LeagueEditAnnouncementPacket:
			TeldatiaThread.Start(OnLeagueEditAnnouncementPacket(packet as Packet.LeagueEditAnnouncementPacket));
			break;
		case PacketType.LeagueUpgradeLvPacket:
			TeldatiaThread.Start(OnLeagueUpgradeLvPacket(packet as Packet.LeagueUpgradeLvPacket));
			break;
		case PacketType.LeagueBuyResearchPacket:
			TeldatiaThread.Start(OnLeagueBuyResearchPacket(packet as Packet.LeagueBuyResearchPacket));
			break;
		case PacketType.LeagueOpenFeastPacket:
			TeldatiaThread.Start(OnLeagueOpenFeastPacket(packet as Packet.LeagueOpenFeastPacket));
			break;
		case PacketType.LeagueEatFeastPacket:
			// The open-feast and eat-feast cases pass their packets on. Only the Bc broadcast case
			// after them starts a handler without one.
			TeldatiaThread.Start(OnLeagueEatFeastPacket(packet as Packet.LeagueEatFeastPacket));
			break;
		case PacketType.LeagueOpenFeastPacketBc:
			// This broadcast handler takes no argument, like the cash backend case above.
			TeldatiaThread.Start(OnLeagueOpenFeastPacketBc());
			break;
		case PacketType.GetAllMailAttachmentPacket:
			TeldatiaThread.Start(OnGetAllMailAttachmentPacket(packet as Packet.GetAllMailAttachmentPacket));
			break;
		case PacketType.FriendGetListPacket:
			TeldatiaThread.Start(OnFriendGetListPacket(packet as Packet.FriendGetListPacket));
			break;
		case PacketType.SearchFriendPacket:
			TeldatiaThread.Start(OnSearchFriendPacket(packet as Packet.SearchFriendPacket));
			break;
		case PacketType.InviteFriendPacket:
			TeldatiaThread.Start(OnInviteFriendPacket(packet as Packet.InviteFriendPacket));
			break;
		case PacketType.ConfirmInvitePacket:
			TeldatiaThread.Start(OnConfirmInvitePacket(packet as Packet.ConfirmInvitePacket));
			break;
		case PacketType.GiftToFriendPacket:
			TeldatiaThread.Start(OnGiftToFriendPacket(packet as Packet.GiftToFriendPacket));
			break;
		case PacketType.ReceiveFriendGiftPacket:
			TeldatiaThread.Start(OnReceiveFriendGiftPacket(packet as Packet.ReceiveFriendGiftPacket));
			break;
		case PacketType.ReceiveAllGiftPacket:
			TeldatiaThread.Start(OnReceiveAllGiftPacket(packet as Packet.ReceiveAllGiftPacket));
			break;
		case PacketType.DeleteFriendPacket:
			TeldatiaThread.Start(OnDeleteFriendPacket(packet as Packet.DeleteFriendPacket));
			break;
		case PacketType.AchievementListPacket:
			TeldatiaThread.Start(OnAchievementListPacket(packet as Packet.AchievementListPacket));
			break;
		case PacketType.AchievementRewardPacket:
			TeldatiaThread.Start(OnAchievementRewardPacket(packet as Packet.AchievementRewardPacket));
			break;
		case PacketType.ActivityListPacket:
			TeldatiaThread.Start(OnActivityListPacket(packet as Packet.ActivityListPacket));
			break;
		case PacketType.ActivityRewardPacket:
			TeldatiaThread.Start(OnActivityRewardPacket(packet as Packet.ActivityRewardPacket));
			break;
		case PacketType.ChangeLeaderPartnerPacket:
			// This case has its own handler. PlayerService reads the leader through playerIconID,
			// which this switch never sets.
			TeldatiaThread.Start(OnChangeLeaderPartnerPacket(packet as Packet.ChangeLeaderPartnerPacket));
			break;
		case PacketType.PackageBuyTypePacket:
			TeldatiaThread.Start(OnPackageBuyTypePacket(packet as Packet.PackageBuyTypePacket));
			break;
		case PacketType.PackageOpenTimePacket:
			TeldatiaThread.Start(OnPackageOpenTimePacket(packet as Packet.PackageOpenTimePacket));
			break;
		case PacketType.PackageBuyLvUpPacket:
			TeldatiaThread.Start(OnPackageBuyLvUpPacket(packet as Packet.PackageBuyLvUpPacket));
			break;
		case PacketType.LeagueBattleGetBattleOpenStatePacket:
			// Each LeagueBattle case passes its packet to a handler with the same stem. These
			// cases are separate from the League management cases above, whose type names lack the
			// Battle part.
			TeldatiaThread.Start(OnLeagueBattleGetBattleOpenStatePacket(packet as Packet.LeagueBattleGetBattleOpenStatePacket));
			break;
		case PacketType.LeagueBattleGetFightStatePacket:
			TeldatiaThread.Start(OnLeagueBattleGetFightStatePacket(packet as Packet.LeagueBattleGetFightStatePacket));
			break;
		case PacketType.LeagueBattleGetGridStatePacket:
			TeldatiaThread.Start(OnLeagueBattleGetGridStatePacket(packet as Packet.LeagueBattleGetGridStatePacket));
			break;
		case PacketType.LeagueBattleGetRankingPacket:
			TeldatiaThread.Start(OnLeagueBattleGetRankingPacket(packet as Packet.LeagueBattleGetRankingPacket));
			break;
		case PacketType.LeagueBattleJoinBattlePacket:
			TeldatiaThread.Start(OnLeagueBattleJoinBattlePacket(packet as Packet.LeagueBattleJoinBattlePacket));
			break;
		case PacketType.LeagueBattleSetFlagPacket:
			TeldatiaThread.Start(OnLeagueBattleSetFlagPacket(packet as Packet.LeagueBattleSetFlagPacket));
			break;
		case PacketType.LeagueBattleSetGridAtkPacket:
			TeldatiaThread.Start(OnLeagueBattleSetGridAtkPacket(packet as Packet.LeagueBattleSetGridAtkPacket));
			break;
		// Any type not listed here, including the Loopback and Ping types, gets no reply from this
		// switch.
		default:
			break;

		}
	}



	/// <summary>
	/// The reply is the request object itself, returned unchanged. Any change the receiver makes to
	/// it also changes the object that was sent.
	/// </summary>
	private IEnumerator OnLoopbackPacket(Packet.LoopbackPacket packet)
	{
		// WaitForSeconds counts scaled game time. At Time.timeScale 0.5 this 0.1 s wait lasts 0.2
		// s of real time, and at timeScale 0 it never ends.
		yield return new WaitForSeconds(0.1f);
		// Loopback has no separate reply type, so the queued packet's runtime type is still
		// LoopbackPacket.
		AddPacket(packet);
	}


	
	/// <summary>
	/// The reply carries only the request's time value, copied without change.
	/// </summary>
	private IEnumerator OnPingPacket(Packet.PingPacket packet)
	{
		// A new PingPacketRes is built, so only time is set here. Every other field keeps the
		// value its constructor gives.
		Packet.PingPacketRes resPacket = new Packet.PingPacketRes();
		resPacket.time = packet.time;
		// The reply is built before the delay, but it is queued only after the delay ends. Under
		// scaled time a 2 s wait becomes 4 real seconds at timeScale 0.5.
		yield return new WaitForSeconds(2);
		AddPacket(resPacket);
	}
}
