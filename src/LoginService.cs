/*
 * Connects to the game server, logs in and takes in the player's initial data. Connect first
 * registers one handler per init packet, each handing its contents to the matching service. It
 * then copies the session id and token from LoginData into the player service and connects. Once
 * connected it sends LoginPacket. InitEndPacket ends the sequence by initialising mission progress
 * and calling the caller's completion callback.
 */
using Packet;
using System;
using System.Linq;

/// <summary>
/// Logs in to the game server with the session the launch signed the account in with (LoginData). After the login answer
/// the server sends the player's data as init packets, each taken into its service, and InitEndPacket last.
/// </summary>
public class LoginService : ServiceBase, ILoginService
{
    public void Connect(Action initPacketCompletedEvent)
    {
        INetworkModule network = TeldatiaModuleManager.networkModule;

        // Handlers are registered before connecting, so no init packet that follows the login can
        // arrive unhandled.
        network.AddPacketHandler<BagInitPacket>(packet => dataModule.bagService.InitBag(packet.items));
        network.AddPacketHandler<PartnerInitPacket>(packet => dataModule.partnerService.partners = packet.partners.ToArray());
        network.AddPacketHandler<TreasureInitPacket>(packet =>
        {
            dataModule.treasureService.Treasures = packet.treasures;
            dataModule.holyTreasureService.HolyTreasures = packet.holyTreasures;
        });
        network.AddPacketHandler<EquipmentInitPacket>(packet => dataModule.equipService.Equipments = packet.equipments);
        // Friends are added one at a time through the friend service rather than assigned as a
        // list.
        network.AddPacketHandler<FriendInitPacket>(packet => packet.friends.ForEach(dataModule.friendService.AddNewFriendToList));
        network.AddPacketHandler<PlayerInitPacket>(OnPlayerInitPacket);
        network.AddPacketHandler<KachaInitPacket>(dataModule.kachaService.MergeKachaInitPacket);
        network.AddPacketHandler<TutorialInitPacket>(packet => dataModule.tutorialService.Init(packet.progressId));
        network.AddPacketHandler<DefaultMarqueeInitPacket>(packet => TeldatiaModuleManager.FindModule<IMarqueeModule>().AddMarquees(packet.defaultMarquees.ToArray()));
        network.AddPacketHandler<LeagueInitPacket>(dataModule.leagueService.OnInitializePacket);
        network.AddPacketHandler<ValuePackageInitPacket>(dataModule.packageSystemService.OnInitializePacket);
        network.AddPacketHandler<AngelEyeInitPacket>(dataModule.angelEyeService.AngelEyeInit);
        network.AddPacketHandler<InitEndPacket>(packet =>
        {
            // Mission progress is initialised after the other init packets and before the caller
            // is told loading is done.
            dataModule.missionService.MissionProgressInit();
            initPacketCompletedEvent();
        });

        IPlayerService playerService = dataModule.playerService;
        playerService.sid = LoginData.sid;
        playerService.token = LoginData.token;
        // If the connection fails, no LoginPacket is sent, so this method never calls the
        // completion callback.
        network.Connect(playerService.ip, playerService.port, isConnected => {
            if (isConnected)
            {
                network.SendPacket(new LoginPacket() { sid = playerService.sid, token = playerService.token });
            }
        });
    }

    /// <summary>
    /// Copies the profile fields from the packet into the player service; the leader partner id
    /// becomes the player icon id.
    /// </summary>
    private void OnPlayerInitPacket(PlayerInitPacket packet)
    {
        IPlayerService playerService = dataModule.playerService;
        playerService.playerId = packet.playerId;
        playerService.Nickname = packet.playerName;
        playerService.Level = packet.playerLv;
        playerService.Exp = packet.playerExp;
        playerService.vipLevel = packet.vipLv;
        playerService.playerIconID = packet.leaderPartnerId;
        playerService.inviteCode = packet.inviteCode;
        playerService.SendGiftCount = packet.sendGiftCount;
        playerService.DeleteFriendCount = packet.deleteFriendCount;
        playerService.nextAddBpTime = packet.nextAddBpTime;
    }

    public void SendFlipGamePacket()
    {
        TeldatiaModuleManager.networkModule.SendPacket(new FlipGamePacket());
    }
}
