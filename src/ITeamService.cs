/*
 * Declares team access: teams by index, a main team chosen by ID, the current and raid-experience
 * team IDs, and the active partner array with its leader.
 */
using Packet;


public interface ITeamService
{
    Team GetTeam(int index);
    void ChangeTeamData(int index, Packet.Team _team);
    void SetupMainTeam(int teamId);
    bool IsMainTeam(int teamId);
    int MainTeamId { get; }
    int GetRaidExpTeamID { get; set; }
    int CurrentSelectTeamID { get; set; }

    Team GetMainTeam();
    Team GetExpandTeam();
    MissionData CurrentBattleAdjustMissionData { get; set; }

    Partner[] team
    {
        get;
        set;
    }
    System.Collections.Generic.List<Team> GetTeamList();
    Partner GetLeader();
}
