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
    /// editor, becomes the team service's battle team (the fourth place, a friend's, stays empty).
    /// </summary>
    public void OpenBattleSet()
    {
        editTeamUI.CloseEditTeamUI();
        if (openType == OpenBattleAdjustSystemType.MainBattle)
        {
            IPartnerService partnerService_ = TeldatiaModuleManager.dataModule.partnerService;
            List<Partner> team_ = TeldatiaModuleManager.playerPrefsModule.GetLongArray(Constants.BattleAdjustSystemConstants.PlayerPrefs_MissionTeam, 0L, 0L, true)
                .Select(x => partnerService_.GetMyPartnerByID(x)).ToList();
            team_.Add(null);
            TeldatiaModuleManager.dataModule.teamService.team = team_.ToArray();
            teamBattlePower.text = team_.Where(x => x != null).Sum(x => partnerService_.GetMyPartnerTotalAbility(x).battlePower).ToString();
        }
        battleSetObject.SetActive(true);
    }

    /// <summary>
    /// Fights the mission the stage set up with the team confirmed.
    /// </summary>
    public void OnBattleStartClick()
    {
        DataModule dataModule_ = TeldatiaModuleManager.dataModule;
        List<long> team_ = dataModule_.teamService.team.Where(x => x != null).Select(x => x.id).ToList();
        dataModule_.missionService.ChangeViewToBattle(dataModule_.teamService.CurrentBattleAdjustMissionData, team_, -1);
    }
}
