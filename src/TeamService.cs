/*
 * Keeps the player's teams in an ordered list whose positions serve as team ids, and tracks which
 * team is main and which is currently selected. Initialize empties the list and resets the main id
 * to 1. AddTeam appends, so a team's id is the position it was added at.
 */
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;

public class TeamService : ServiceBase, ITeamService {
    private const int TeamMaxLength = 5;
    private const int DefaultTeamIndex = 1;
    private const int ExtendTeamId = 0;
    public const int FriendTeamIndex = 3;
    protected Partner[] teammember;
    protected List<Team> TeamList = new List<Team>();

    public enum EnumMainTeam {
        NotMain,
        MainTeam
    }

    public int GetRaidExpTeamID {
        get;
        set;
    }

    public int CurrentSelectTeamID {
        get;
        set;
    }

    public MissionData CurrentBattleAdjustMissionData {
        get;
        set;
    }

    public int MainTeamId {
        get;
        set;
    }

    public Partner[] team {
        get {
            return teammember;
        }
        set {
            teammember = value;
        }
    }

    public override void Initialize() {
        TeamList.Clear();
        MainTeamId = DefaultTeamIndex;
    }

    public void AddTeam(Team _team) {
        TeamList.Add(_team);
    }

    public void ChangeTeamData(int index, Team _team) {
    }

    /// <summary>
    /// Valid ids run from 0 to Count - 1; GetTeam returns null outside that range.
    /// </summary>
    public bool IsTeamExist(int index) {
        return TeamList.Count > index && index >= 0;
    }

    public List<Team> GetTeamList() {
        // Returns the live list itself, so changes made by a caller alter the service's teams.
        return TeamList;
    }

    public Team GetTeam(int index) {
        return IsTeamExist(index) ? TeamList[index] : null;
    }

    public void SetupMainTeam(int teamId) {
        // An out-of-range id is ignored and the previous main team stays. Initialize sets the main
        // id to 1 before any team exists.
        if (TeamList.Count <= teamId || teamId < 0) {
            return;
        }

        MainTeamId = teamId;
    }

    protected void ClearTeamData() {
        TeamList.Clear();
    }

    public bool IsMainTeam(int teamId) {
        return teamId == MainTeamId;
    }

    public Team GetMainTeam() {
        return null;
    }

    public Team GetExpandTeam() {
        return null;
    }

    public Partner GetLeader() {
        // The leader is the owned partner whose id equals the player's icon id.
        Partner leader = dataModule.partnerService.GetMyPartnerByID(dataModule.playerService.playerIconID);
        return leader;
    }
}
