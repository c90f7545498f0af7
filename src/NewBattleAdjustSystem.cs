using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Packet;

/// <summary>
/// The battle adjust screen: the team editor for the mode it is opened for, and the battle set,
/// the team confirmed for the battle, which the team service keeps.
/// </summary>
public class NewBattleAdjustSystem : View
{
    public enum OpenBattleAdjustSystemType
    {
        MainBattle,
        Arena,
        ArenaDefend,
        TrialTower,
        InfiniteBattle,
        AngelEyeBossBattle,
    }

    [SerializeField]
    private EditTeamUI editTeamUI;
    [SerializeField]
    private GameObject battleSetObject;
    [SerializeField]
    private UILabel teamBattlePower;
    [SerializeField]
    private UIButton editTeamButton;

    private OpenBattleAdjustSystemType openType = OpenBattleAdjustSystemType.MainBattle;

    void Start()
    {
        EventDelegate.Set(editTeamButton.onClick, OpenEditTeam);
    }

    /// <summary>
    /// Opened with no mode (the homepage's team button), it edits the mission team.
    /// </summary>
    public override IEnumerator Initialize(object param)
    {
        yield return StartCoroutine(base.Initialize(param));
        if (param is OpenBattleAdjustSystemType)
        {
            openType = (OpenBattleAdjustSystemType)param;
        }
        OpenEditTeam();
    }

    public void OpenEditTeam()
    {
        battleSetObject.SetActive(false);
        editTeamUI.SetupOpenType(openType);
        editTeamUI.OpenEditTeamUI();
    }

    /// <summary>
    /// Closes the editor and shows the team confirmed for the mode: the mission team, saved by the
    /// editor, becomes the team service's battle team (the fourth place, a friend's, stays empty);
    /// the other modes' teams are kept by their services.
    /// </summary>
    public void OpenBattleSet()
    {
        editTeamUI.CloseEditTeamUI();
        IPartnerService partnerService_ = TeldatiaModuleManager.dataModule.partnerService;
        List<Partner> team_ = ModeTeamIds().Select(x => partnerService_.GetMyPartnerByID(x)).ToList();
        if (openType == OpenBattleAdjustSystemType.MainBattle)
        {
            team_.Add(null);
            TeldatiaModuleManager.dataModule.teamService.team = team_.ToArray();
        }
        teamBattlePower.text = team_.Where(x => x != null).Sum(x => partnerService_.GetMyPartnerTotalAbility(x).battlePower).ToString();
        battleSetObject.SetActive(true);
    }

    /// <summary>
    /// The team the editor saved for the mode.
    /// </summary>
    long[] ModeTeamIds()
    {
        DataModule dataModule_ = TeldatiaModuleManager.dataModule;
        switch (openType)
        {
            case OpenBattleAdjustSystemType.Arena:
                return dataModule_.arenaService.GetAttackTeamIds();
            case OpenBattleAdjustSystemType.TrialTower:
                return dataModule_.trialService.GetAttackTeamIds();
            case OpenBattleAdjustSystemType.InfiniteBattle:
                return dataModule_.infiniteService.GetAttackTeamIds();
            case OpenBattleAdjustSystemType.AngelEyeBossBattle:
                return dataModule_.angelEyeService.GetAttackTeamIds();
            default:
                return TeldatiaModuleManager.playerPrefsModule.GetLongArray(Constants.BattleAdjustSystemConstants.PlayerPrefs_MissionTeam, 0L, 0L, true);
        }
    }

    /// <summary>
    /// Fights with the team confirmed: the mission the stage set up, the arena's rival chosen, the
    /// tower's floor, the endless battle's first stage, the angel eye's boss.
    /// </summary>
    public void OnBattleStartClick()
    {
        DataModule dataModule_ = TeldatiaModuleManager.dataModule;
        switch (openType)
        {
            case OpenBattleAdjustSystemType.Arena:
                dataModule_.arenaService.StartFight(new List<long>());
                break;
            case OpenBattleAdjustSystemType.TrialTower:
                dataModule_.trialService.SendBattleStartPacket(new List<long>(), errorCode =>
                {
                    if (errorCode == 0)
                        ViewManager.LoadView(Constants.ViewAssetID.TRIAL_TOWER_BATTLE_VIEW, null, new CommonBattleInfo(CommonBattleType.TrialTowerBattle, dataModule_.trialService.mMissionData));
                    else
                        TeldatiaModuleManager.guiModule.ChangeViewToTrialTower(TrialTowerService.ChangeViewType.startBattle);
                });
                break;
            case OpenBattleAdjustSystemType.InfiniteBattle:
                dataModule_.infiniteService.SendBattleStartPacket(new List<long>(), errorCode =>
                {
                    if (errorCode == 0)
                        ViewManager.LoadView(Constants.ViewAssetID.INFINITE_EMPTY_VIEW, null, dataModule_.infiniteService.infiniteStageData);
                    else
                        TeldatiaModuleManager.guiModule.ChangeViewToInfiniteView();
                });
                break;
            case OpenBattleAdjustSystemType.AngelEyeBossBattle:
                StartCoroutine(dataModule_.angelEyeService.StartBossBattle(-1, ModeTeamIds().Where(x => x > 0).ToList()));
                break;
            default:
                List<long> team_ = dataModule_.teamService.team.Where(x => x != null).Select(x => x.id).ToList();
                dataModule_.missionService.ChangeViewToBattle(dataModule_.teamService.CurrentBattleAdjustMissionData, team_, -1);
                break;
        }
    }

    /// <summary>
    /// Back to where the team was edited from: the arena, the tower, the endless battle, the angel
    /// eye; else the homepage.
    /// </summary>
    public override void OnBack()
    {
        IGUIModule guiModule = TeldatiaModuleManager.guiModule;
        switch (openType)
        {
            case OpenBattleAdjustSystemType.Arena:
            case OpenBattleAdjustSystemType.ArenaDefend:
                guiModule.ChangeViewToArenaSystem(ArenaService.ChangeViewType.None);
                break;
            case OpenBattleAdjustSystemType.TrialTower:
                guiModule.ChangeViewToTrialTower(TrialTowerService.ChangeViewType.home);
                break;
            case OpenBattleAdjustSystemType.InfiniteBattle:
                guiModule.ChangeViewToInfiniteView();
                break;
            case OpenBattleAdjustSystemType.AngelEyeBossBattle:
                guiModule.ChangeViewToAngelEye();
                break;
            default:
                base.OnBack();
                break;
        }
    }
}
