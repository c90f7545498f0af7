/*
 * Logs in and opens the team editor, waiting for list tile 48, the last of the 49 partner tiles
 * indexed from 0, and reuses PartnerTests' lookup, tap and frame helpers. Tests tap list tiles
 * into the three places and read each place's PARTNER_ID (-1 when empty), the team service's
 * array, the stored mission team and the battle power label.
 */
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

/// <summary>
/// The team editor as the homepage's team button opens it (GUIModule.ChangeViewToTeamUpSystem):
/// the mission team, three places, confirmed into the battle set.
/// </summary>
public class TeamTests
{
    const string Editor = "TeamUpView/editTeamUI/";

    static EditTeamUI OpenTeamEditor()
    {
        GameRun.LogIn();
        TeldatiaModuleManager.guiModule.ChangeViewToTeamUpSystem();
        GameRun.Until(() => GameObject.Find("UI Root/" + Editor + "partnerListGrid/SingleJoinPartner_48") != null);
        PartnerTests.Frames(2);
        return PartnerTests.Obj(Editor).GetComponent<EditTeamUI>();
    }

    [Fact]
    public void APartnerPutInTheTeamAndConfirmedIsTheTeamTheServiceKeeps()
    {
        OpenTeamEditor();

        // The fourth partner of the login, 2101000004, leaves the list for the first place.
        PartnerTests.Tap(Editor + "partnerListGrid/SingleJoinPartner_3/partnerButton");
        // The chosen partner's tile is hidden in the list while it holds a place.
        Assert.False(PartnerTests.Obj(Editor + "partnerListGrid/SingleJoinPartner_3").activeSelf);
        PartnerTests.Tap(Editor + "confirmEditButton");

        Partner[] team = TeldatiaModuleManager.dataModule.teamService.team;
        // The service keeps four slots while the editor fills three; places that were not filled
        // stay null.
        Assert.Equal(4, team.Length);
        Assert.Equal(2101000004, team[0].id);
        Assert.Null(team[1]);
        Assert.Null(team[3]);
        // The stored mission team has three entries, with -1 for each empty place.
        Assert.Equal(new long[] { 2101000004, -1, -1 }, TeldatiaModuleManager.playerPrefsModule.GetLongArray("MissionTeam", 0L, 0L, true));
        Assert.True(PartnerTests.Obj("TeamUpView/battleSetObject").activeSelf);
        // The label shows the team's battle power, here the single member's own.
        Assert.Equal(PowerOf(team[0]).ToString(), PartnerTests.Text("TeamUpView/teamBattlePower"));
    }

    [Fact]
    public void AutoEditFillsTheEmptyPlacesWithTheStrongestPartnersLeft()
    {
        EditTeamUI editor = OpenTeamEditor();
        IPartnerService partners = TeldatiaModuleManager.dataModule.partnerService;
        PartnerTests.Tap(Editor + "partnerListGrid/SingleJoinPartner_1/partnerButton");
        // Tile 1 is 2101000002; the two strongest of the others are expected to fill the remaining
        // places in order.
        long[] strongest = partners.partners.Where(x => x.id != 2101000002).OrderByDescending(PowerOf).Take(2).Select(x => x.id).ToArray();

        PartnerTests.Tap(Editor + "autoEditButton");
        // One hundred twenty frames let the auto-edit finish placing partners and update the
        // label.
        PartnerTests.Frames(120);

        SingleTeamMember[] places = editor.GetComponentsInChildren<SingleTeamMember>();
        Assert.Equal(new long[] { 2101000002, strongest[0], strongest[1] }, places.Select(x => x.PARTNER_ID).ToArray());
        Assert.Equal((PowerOf(partners.GetMyPartnerByID(2101000002)) + strongest.Sum(x => PowerOf(partners.GetMyPartnerByID(x)))).ToString(), PartnerTests.Text(Editor + "teamBattlePower"));
    }

    [Fact]
    public void TappingAMemberTakesItOutAndTheOthersMoveUp()
    {
        EditTeamUI editor = OpenTeamEditor();
        PartnerTests.Tap(Editor + "partnerListGrid/SingleJoinPartner_0/partnerButton");
        PartnerTests.Tap(Editor + "partnerListGrid/SingleJoinPartner_1/partnerButton");

        // Tapping the first place removes 2101000001, so 2101000002 moves up and two places are
        // empty.
        PartnerTests.Tap(Editor + "teamMember_1/memberButton");

        SingleTeamMember[] places = editor.GetComponentsInChildren<SingleTeamMember>();
        Assert.Equal(new long[] { 2101000002, -1, -1 }, places.Select(x => x.PARTNER_ID).ToArray());
        Assert.True(PartnerTests.Obj(Editor + "partnerListGrid/SingleJoinPartner_0").activeSelf);
    }

    static int PowerOf(Partner partner)
    {
        // Battle power comes from the service's total ability, the same figure the labels show.
        return TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(partner).battlePower;
    }
}
