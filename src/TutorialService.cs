/*
 * Tracks the player's tutorial progress as one integer and derives the stage flags from thresholds
 * on it. Init writes the field directly, so no packet goes out; every later change through the
 * progress setter is sent to the server by SetProgressAction. Most Complete and Quit methods only
 * raise progress to a milestone value, while CompleteChangeNameTutorial sets 100 outright.
 * Battle-tutorial completion is reported until a player-prefs flag records success, and the
 * merchant screen opens only once a travel store exists, asking the server for one if needed.
 */
using System.Linq;
using UnityEngine;

public class TutorialService : ServiceBase, ITutorialService
{
    private int _progress;

    private readonly long FIRST_STORY_ID = 1100010100L;
    private readonly long SECOND_MISSION_ID = 1300000001L;
    private readonly long BATTLE_MISSION_ID = 1300000425L;

    public TutorialService()
    {
    }

    public int progress
    {
        get { return _progress; }
        set
        {
            // Assigning the current value does nothing, so repeated Complete calls send no extra
            // packets.
            if (_progress != value)
            {
                _progress = value;

                SetProgressAction(_progress);
            }
        }
    }
    /// <summary>
    /// Example: progress 10 makes isSecondStoryTutorial, isFirstNodeTutorial, isLockSheamey and
    /// isChangeNameTutorial true; at 100 isHomepageLaunch is true and isChangeNameTutorial false.
    /// </summary>
    public bool isHomepageLaunch { get { return (progress >= 80); } }
    public bool isFirstStoryTutorial { get { return (progress < 10); } }
    public bool isSecondStoryTutorial { get { return (progress == 10); } }
    public bool isFirstNodeTutorial { get { return progress <= 50; } }
    public bool isLockSheamey { get { return progress < 60; } }
    public bool isChangeNameTutorial { get { return progress < 100; } }
    public bool isOpenBattleFailGuideWindow { get { return progress > 200; } }
    public MissionData battleTutorialMissionData { get; protected set; }

    public void Init(int value)
    {
        MissionData[] datas = dataModule.LoadSourceData<MissionData>();
        _progress = value;
        // Null when the mission table has no row with BATTLE_MISSION_ID.
        battleTutorialMissionData = datas.FirstOrDefault(x => x.id == BATTLE_MISSION_ID);
    }

    public long FindFirstStoryId()
    {
        return FIRST_STORY_ID;
    }

    public MissionData FindSecondMissionData()
    {
        return dataModule.LoadSourceData<MissionData>().FirstOrDefault(x => x.id == SECOND_MISSION_ID);
    }

    public void CompleteBattleTutorial()
    {
        // Raises progress to 10 only from below; the second mission is opened as a story either
        // way.
        if (progress < 10)
        {
            progress = 10;
        }

        var missionData = FindSecondMissionData();

        ViewManager.Inst.CurrentView.gameObject.name = ViewManager.Inst.CurrentView.gameObject.name + "(Clone)";
        TeldatiaModuleManager.guiModule.ChangeViewToStory(missionData, true);
    }

    public void CompleteFirstStoryTutorial()
    {
        // Only raises progress to 1; higher values are kept.
        if (progress <= 1)
        {
            progress = 1;
        }
    }

    public void CompleteSecondStoryTutorial()
    {
        // Raises progress to 20 from any lower value; at exactly 20 the setter sends nothing.
        if (progress <= 20)
        {
            progress = 20;
        }
    }

    public bool IsBattleFromAccountView { get; set; }
    public CommonBattleType BattleTutorialType { get; set; }

    public void CheckAndSendBattleTutorial()
    {
        // Nothing is sent once the stored completion flag is true.
        var hadDoneBattleTutorial = TeldatiaModuleManager.playerPrefsModule.GetBool("BattleTutorialStateKey", false, true);
        if (!hadDoneBattleTutorial)
        {
            var network = TeldatiaModuleManager.networkModule;
            var req = new Packet.CompleteBattleTutorialPacket();
            network.AddPacketHandler<Packet.CompleteBattleTutorialPacketRes>(OnCommonBattleTypeRes);
            network.SendPacket(req);
        }
    }

    public void OnCommonBattleTypeRes(Packet.CompleteBattleTutorialPacketRes resPacket)
    {
        // On error the flag stays false, so the next CheckAndSendBattleTutorial call sends the
        // request again.
        if (resPacket.errorCode != 0)
        {
            MessageWindow.OpenByResources(
                MessageWindowTypeEnum.X,
                dataModule.GetGameText(GameTextEnum.ERROR_WINDOW_TITLE),
                dataModule.GetGameText(GameTextEnum.UNKNOWN_ERROR, resPacket.errorCode),
                null,
                "確  定",
                null
            );
        }
        else
        {
            TeldatiaModuleManager.playerPrefsModule.SetBool("BattleTutorialStateKey", true, true);
        }
    }

    public void CompleteChangeNameTutorial()
    {
        progress = 100;
    }

    /// <summary>
    /// 插入taotutorial流程的切畫面功能
    /// </summary>
    /// <param name="systemIdEnum"></param>
    public void ChangeViewBySystemId(SystemIdEnum systemIdEnum)
    {
        switch (systemIdEnum)
        {
            case SystemIdEnum.BUSINESSMAN:
                // With a travel store open the view switches at once; otherwise the server is
                // asked for a tutorial store, its id and end time are saved, and only a zero error
                // code leads to the switch.
                if (TeldatiaModuleManager.dataModule.storeService.IsTravelStoreOpen())
                {
                    TeldatiaModuleManager.guiModule.ChangeViewBySystemId(SystemIdEnum.BUSINESSMAN);
                }
                else
                {
                    var network = TeldatiaModuleManager.networkModule;
                    network.AddPacketHandler<Packet.GetTutorialBusinessPacketRes>(
                        res =>
                        {
                            if (res.errorCode == 0)
                            {
                                IStoreService _store = dataModule.storeService;
                                _store.SaveTravelStoreEndTime(res.businessStoreId, res.endTime);
                                TeldatiaModuleManager.guiModule.ChangeViewBySystemId(SystemIdEnum.BUSINESSMAN);
                            }
                        }
                    );

                    var sendPacket = new Packet.GetTutorialBusinessPacket();
                    network.SendPacket(sendPacket);

                }
                break;
            default:
                TeldatiaModuleManager.guiModule.ChangeViewBySystemId(systemIdEnum);
                break;
        }
    }

    public void QuitBattleTutorial()
    {
        // Raises progress to 5 only from below.
        if (progress <= 5)
        {
            progress = 5;
        }
    }

    private void SetProgressAction(int value)
    {
        switch (value)
        {
            // At 1300 the business-tutorial end packet is sent and the travel store key cleared
            // before the progress packet itself; both sends go without a timeout.
            case 1300:
                TeldatiaModuleManager.networkModule.SendPacketWithoutTimeout(new Packet.EndTutorialBusinessPacket());
                TeldatiaModuleManager.dataModule.storeService.ClearTravelStoreKey();
                break;
        }

        var sendPacket = new Packet.SetTutorialProgressPacket();
        sendPacket.progressId = value;
        TeldatiaModuleManager.networkModule.SendPacketWithoutTimeout(sendPacket);
    }
}
