/*
 * Routes the player to feature screens and decides whether each feature is unlocked. Initialize
 * caches the player and tutorial services and the SystemIdData threshold table.
 * CheckSystemOpenState compares the player's level and tutorial progress against that table, so
 * Initialize must run before any unlock check. ChangeViewBySystemEnumName maps a system name
 * string straight to a gui module call. AchievementCanChangeView maps a positional id to a screen
 * and, for most entries, opens it only when CheckSystemOpenState passes.
 */
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;

public class SystemIdService : ServiceBase, ISystemIdService {
    private IPlayerService playerService;
    private ITutorialService tutorialService;
    /// <summary>
    /// Unlock thresholds keyed by SystemIdEnum value. It starts empty, so CheckSystemOpenState
    /// reports every system closed until Initialize fills it.
    /// </summary>
    private List<SystemIdData> systemList = new List<SystemIdData>();

    public override void Initialize() {
        DataModule dm = TeldatiaModuleManager.dataModule;
        playerService = dm.playerService;
        tutorialService = dm.tutorialService;
        // ToList copies the loaded rows into a new list, so a later reload of the source data does
        // not reach the rows CheckSystemOpenState reads.
        systemList = dm.LoadSourceData<SystemIdData>().ToList();
    }

    /// <summary>
    /// Opens the screen named by an exact, case-sensitive match with a SystemIdEnum member name;
    /// for example, "MAIL" opens the mail view. The checks are separate ifs rather than else-if,
    /// and none calls CheckSystemOpenState, so no unlock gating happens here. A name matching no
    /// member does nothing.
    /// </summary>
    public void ChangeViewBySystemEnumName(string _enumName) {
        if (_enumName == SystemIdEnum.CHARACTER.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToPartnerSystem();
        }

        if (_enumName == SystemIdEnum.MISSION.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToMissionSystem(null);
        }

        if (_enumName == SystemIdEnum.MAIL.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToMail();
        }
        
        if (_enumName == SystemIdEnum.DAILY_SIGN.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToDailyRewardView(false);
        }

        if (_enumName == SystemIdEnum.COBATTLE.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToCobattle();
        }

        if (_enumName == SystemIdEnum.FRIEND.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToFriendSystem();
        }

        if (_enumName == SystemIdEnum.BAG.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToBagSystem();
        }

        if (_enumName == SystemIdEnum.KACHA.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToKachaSystem();
        }

        if (_enumName == SystemIdEnum.ACHIEVEMENT.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToAchievementSystem();
        }

        // Like NEWS, PET, PARACLETE and MONEY_WINDOW below, this name returns without calling the
        // gui module, so no screen opens.
        if (_enumName == SystemIdEnum.BUSINESSMAN.ToString()) {
            return;
        }

        if (_enumName == SystemIdEnum.PVP.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToArenaSystem(ArenaService.ChangeViewType.None);
        }
		
		if (_enumName == SystemIdEnum.ACTIVITY.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToActivitySystem();
        }

        if (_enumName == SystemIdEnum.ALBUM.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToAlbum();
        }

        if (_enumName == SystemIdEnum.NEWS.ToString()) {
            return;
        }

        if (_enumName == SystemIdEnum.LEAGUE.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToLeagueSystem();
        }

        if (_enumName == SystemIdEnum.INVITE_CODE.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToInviteCode();
        }

        if (_enumName == SystemIdEnum.TRIAL_TOWER.ToString()) {
            // The trial tower is opened with the home view type passed as its argument.
            TeldatiaModuleManager.guiModule.ChangeViewToTrialTower(TrialTowerService.ChangeViewType.home);
        }

        if (_enumName == SystemIdEnum.STORE.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToStore(null);
        }

        if (_enumName == SystemIdEnum.INFINITE_BATTLE.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToInfiniteView();
        }

        if (_enumName == SystemIdEnum.EQUIPMENT.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToHomepageEquipSystem();
        }

        if (_enumName == SystemIdEnum.TREASURE.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToHomepageTreasureSystem();
        }

        if (_enumName == SystemIdEnum.PET.ToString()) {
            return;
        }

        if (_enumName == SystemIdEnum.PARACLETE.ToString()) {// === 缺少懷抱獸系統
            return;
        }

        if (_enumName == SystemIdEnum.ANGEL_EYE.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToAngelEye();
        }

        if (_enumName == SystemIdEnum.DAILY_MISSION.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToDailyMission();
        }

        if (_enumName == SystemIdEnum.ACTIVITY_MISSION.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToActivityMission();
        }

        if (_enumName == SystemIdEnum.IAP_STORE.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToIapStore();
        }

        if (_enumName == SystemIdEnum.MONEY_WINDOW.ToString()) {
            return;
        }

        if (_enumName == SystemIdEnum.SMELT_SYSTEM.ToString()) {
            TeldatiaModuleManager.guiModule.ChangeViewToSmeltSystem();
        }
    }

    /// <summary>
    /// The positions in this enum are the ids AchievementCanChangeView receives: Homepage is 0,
    /// DailyMission is 2 and IapStore is 25. Inserting or reordering members shifts every later id,
    /// so a caller passing a fixed number would reach a different screen.
    /// </summary>
    private enum AchievementCanChang
    {
        Homepage,//首頁
        NormalMission, //一般任務
        DailyMission,//每日任務
        ActivityMission,//活動任務
        PartnerSystem,//角色系統
        BagSystem,//背包系統
        FriendSystem,//朋友系統
        Cobattle,//共鬥系統
        KachaSystem,//Kacha
        AccountInfo,//帳號資料
        InviteCode,//邀請碼
        ActivitySystem,//活動系統
        Mail,//信箱系統
        DailyRewardView,//每日簽到
        ChartsSystem,//排行榜
        Album, //圖鑑
        ArenaSystem,//競技場
        TrialTower,//試煉塔
        Store,//商店
        InfiniteView,//無限戰
        HomepageEquipSystem, //裝備系統
        Story, //劇情
        HomepageTreasureSystem, //秘寶系統
        LeagueSystem, //公會
        AngelEye,//天使之眼
        IapStore //儲值
    }

    /// <summary>
    /// 依功能編號切換到對應的系統畫面
    /// </summary>
    /// <param name="id">FunctionId</param>
    public void AchievementCanChangeView(int id)
    {
        // Ids outside 0–25 match no case, and the call does nothing. Most cases open their screen
        // only when CheckSystemOpenState passes. Because the message flag is left at its default,
        // a locked feature shows the level tooltip instead of opening. Homepage, AccountInfo and
        // IapStore open with no unlock check.
        switch (id){

            case (int)AchievementCanChang.Homepage:
                TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
                break;
            case (int)AchievementCanChang.NormalMission:
                if (CheckSystemOpenState(SystemIdEnum.MISSION))
                    TeldatiaModuleManager.guiModule.ChangeViewToMissionSystem(null);
                break;
            case (int)AchievementCanChang.DailyMission: //每日任務
                if (CheckSystemOpenState(SystemIdEnum.DAILY_MISSION))
                    TeldatiaModuleManager.guiModule.ChangeViewToDailyMission();
                break;
            case (int)AchievementCanChang.ActivityMission:// 活動任務
                if (CheckSystemOpenState(SystemIdEnum.ACTIVITY_MISSION))
                    TeldatiaModuleManager.guiModule.ChangeViewToActivityMission();
                break;
            case (int)AchievementCanChang.PartnerSystem:
                if (CheckSystemOpenState(SystemIdEnum.CHARACTER))
                    TeldatiaModuleManager.guiModule.ChangeViewToPartnerSystem();
                break;
            case (int)AchievementCanChang.BagSystem:
                if (CheckSystemOpenState(SystemIdEnum.BAG))
                    TeldatiaModuleManager.guiModule.ChangeViewToBagSystem();
                break;
            case (int)AchievementCanChang.FriendSystem:
                if (CheckSystemOpenState(SystemIdEnum.FRIEND))
                    TeldatiaModuleManager.guiModule.ChangeViewToFriendSystem();
                break;
            case (int)AchievementCanChang.Cobattle:
                // Cobattle, InviteCode, ChartsSystem, Album and Story only write a debug log line
                // and open no screen.
                Debug.Log("這裡是協力戰 爆炸了");
                break;
            case (int)AchievementCanChang.KachaSystem:
                if (CheckSystemOpenState(SystemIdEnum.KACHA))
                    TeldatiaModuleManager.guiModule.ChangeViewToKachaSystem();
                break;
            case (int)AchievementCanChang.AccountInfo:
                TeldatiaModuleManager.guiModule.ChangeViewToAccountInfo();
                break;
            case (int)AchievementCanChang.InviteCode:
                Debug.Log("這裡是邀請碼 製作中");
                break;
            case (int)AchievementCanChang.ActivitySystem:
                if (CheckSystemOpenState(SystemIdEnum.ACTIVITY))
                    TeldatiaModuleManager.guiModule.ChangeViewToActivitySystem();
                break;
            case (int)AchievementCanChang.Mail:
                if (CheckSystemOpenState(SystemIdEnum.MAIL))
                    TeldatiaModuleManager.guiModule.ChangeViewToMail();
                break;
            case (int)AchievementCanChang.DailyRewardView:
                if (CheckSystemOpenState(SystemIdEnum.DAILY_SIGN))
                    TeldatiaModuleManager.guiModule.ChangeViewToDailyRewardView(false);
                break;
            case (int)AchievementCanChang.ChartsSystem:
                Debug.Log("這裡是排行榜 製作中");
                break;
            case (int)AchievementCanChang.Album: // === 圖鑑
                Debug.Log("這裡是收藏冊 製作中");
                break;
            case (int)AchievementCanChang.ArenaSystem: // === 競技場
                if (CheckSystemOpenState(SystemIdEnum.PVP))
                TeldatiaModuleManager.guiModule.ChangeViewToArenaSystem(ArenaService.ChangeViewType.None);
                break;
            case (int)AchievementCanChang.TrialTower:// === 試煉塔
                if (CheckSystemOpenState(SystemIdEnum.TRIAL_TOWER))
                    TeldatiaModuleManager.guiModule.ChangeViewToTrialTower(TrialTowerService.ChangeViewType.home);
                break;
            case (int)AchievementCanChang.Store:// === 商店
                if (CheckSystemOpenState(SystemIdEnum.STORE))
                    TeldatiaModuleManager.guiModule.ChangeViewToStore(null);
                break;
            case (int)AchievementCanChang.InfiniteView:// === 無限戰
                if (CheckSystemOpenState(SystemIdEnum.INFINITE_BATTLE))
                    TeldatiaModuleManager.guiModule.ChangeViewToInfiniteView();
                break;
            case (int)AchievementCanChang.HomepageEquipSystem://装备系统
                if (CheckSystemOpenState(SystemIdEnum.EQUIPMENT))
                    TeldatiaModuleManager.guiModule.ChangeViewToHomepageEquipSystem();
                break;
            case (int)AchievementCanChang.Story:// === 劇情
                Debug.Log("這裡還在維修中喔");
                break;
            case (int)AchievementCanChang.HomepageTreasureSystem://Homepage Treasure System
                if (CheckSystemOpenState(SystemIdEnum.TREASURE))
                    TeldatiaModuleManager.guiModule.ChangeViewToHomepageTreasureSystem();
                break;
            case (int)AchievementCanChang.LeagueSystem://公会系统
                if (CheckSystemOpenState(SystemIdEnum.LEAGUE))
                    TeldatiaModuleManager.guiModule.ChangeViewToLeagueSystem();
                break;

            case (int)AchievementCanChang.AngelEye://天使之眼
                if (CheckSystemOpenState(SystemIdEnum.ANGEL_EYE))
                    TeldatiaModuleManager.guiModule.ChangeViewToAngelEye();
                break;
            case (int)AchievementCanChang.IapStore://儲值
                // No threshold check here, so an IAP_STORE row set to -1 does not block this path.
                TeldatiaModuleManager.guiModule.ChangeViewToIapStore();
                break;
        }
    }

    /// <summary>
    /// 此系統是否開啟
    /// </summary>
    public bool CheckSystemOpenState( SystemIdEnum systemId, bool showNotOpenMessage = true )
    {
        // With no threshold rows loaded, every system reports closed and no tooltip is shown.
        if (systemList.Count == 0 || systemList == null)
        {
            return false;
        }
        
        // Finds the row whose key equals the enum's integer value; if keys repeat, the first match
        // wins.
        var tempSystem =
            systemList.FirstOrDefault(x => x.key == (int)systemId);

        // A threshold of -1 marks a system that never opens. It returns false silently, before the
        // tooltip branch, whatever the player's level.
        if (tempSystem.lvThreshold == -1 || tempSystem.progressThreshold == -1)
        {
            return false;
        }
        
        // Both conditions must hold. Example: with lvThreshold 10 and progressThreshold 5, a
        // player at level 12 with progress 4 fails, and so does a player at level 9 with progress
        // 6.
        if (tutorialService.progress >= tempSystem.progressThreshold &&
            playerService.Level >= tempSystem.lvThreshold)
            return true;
        else
        {
            // Pass showNotOpenMessage false to test without a tooltip. The text is formatted with
            // the level threshold only, so in the example above it shows 10 even when tutorial
            // progress is what fell short.
            if (showNotOpenMessage)
                FloatingMessage.OpenByResources(
                    string.Format(
                        TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.SYSTEM_LIMIT_TOOLTIP),
                        tempSystem.lvThreshold));
            
            return false;
        }
    }

    public SystemIdData GetSystemIdDataByKey(int key)
    {
        // Reads the source data afresh on each call instead of using the list cached by
        // Initialize. FirstOrDefault yields the type's default when no row has the key.
        var data = dataModule.LoadSourceData<SystemIdData>();

        return data.FirstOrDefault(x => x.key == key);
    }
}
