using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static PartnerTests;

public class TrialTowerTests
{
    const string VIEW = "TrialTowerView";
    const string TEAM = "TeamUpView";

    /// <summary>
    /// The window of that name opened over the tower's view.
    /// </summary>
    static string Window(string name)
    {
        return VIEW + "/" + name + "(Clone)/";
    }

    /// <summary>
    /// Logs in and taps the homepage's tower, up to the tower's first floor.
    /// </summary>
    static void OpenTower()
    {
        GameRun.LogIn();
        Tap("Homepage/TrialTowerPanel");
        GameRun.Until(() => Find(VIEW + "/FloorNumber") != null && Text(VIEW + "/FloorNumber") == "1");
        // The view's buttons take a tap half a second after the last.
        Frames(20);
    }

    /// <summary>
    /// The fight button, then the team editor's strongest team, confirmed, and the battle's start,
    /// up to the battle running, its heroes going after the foe by themselves.
    /// </summary>
    static void StartFight()
    {
        Tap(VIEW + "/FightButton");
        ArenaTests.ConfirmTeam(TEAM + "/battleSetObject/battleStartButton");
        GameRun.Until(() => BattleManager.Instance != null && BattleManager.stageManager.IsBattleRunning);
        Tap("TrialTowerBattleViewTopNew/changeMode");
    }

    static void TapWindowButton(string button)
    {
        GameRun.Until(() => Find(button) != null && Find(button).GetComponent<UIButton>().isEnabled);
        Tap(button);
    }

    [Fact]
    public void AFloorWonGivesItsRewardAndTheNextFloorThenASearchAndTheTowersOnlyReset()
    {
        OpenTower();
        TrialTowerService.FloorEnemyInfo enemy = Data.trialService.FloorInfo;
        Assert.Equal(enemy.nickName, Text(VIEW + "/EnemyNickname"));
        Assert.Equal("挑戰", Text(VIEW + "/FightText"));
        Assert.Equal("1/1", Text(VIEW + "/ResetNumber"));

        StartFight();
        Assert.Equal(3, ((TrialTowerActorManager)BattleManager.actorManager).Attackers.Count(x => x != null));
        // Won, back on the tower: the floor's defenders are down and its reward waits.
        GameRun.Until(() => Find(VIEW + "/FightText") != null && Text(VIEW + "/FightText") == "領取獎勵", 6000);
        Assert.True(Data.trialService.DefendTeamHpList.All(x => x.HP == 0));
        Assert.True(Data.trialService.IsNewDead(enemy.defenders[0].id));
        long coin = Data.bagService.itemEcoin.amount;

        Frames(20);
        Tap(VIEW + "/FightButton");
        TapWindowButton(Window("PackageWindow") + "confirmButton");
        GameRun.Until(() => Text(VIEW + "/FloorNumber") == "2");
        Assert.Equal(coin + 10, Data.bagService.itemEcoin.amount);
        Assert.Equal("ImgFloor_002", Find(VIEW + "/TowerProgress/floor2").GetComponent<UISprite>().spriteName);
        Assert.Equal("ImgBox_004", Find(VIEW + "/TowerProgress/floor1").GetComponent<UISprite>().spriteName);

        // A search of the floors below, one second a floor, then its rewards.
        Frames(20);
        Tap(VIEW + "/StartSerachButton");
        TapWindowButton(Window("NewMessageWindow") + "confirmButton");
        GameRun.Until(() => Data.trialService.IsSearching());
        Assert.Equal("探索中", Text(VIEW + "/FightText"));
        Assert.Equal("0/1", Text(VIEW + "/SearchNumber"));
        DateTime end = DateTime.Now.AddSeconds(3);
        GameRun.Until(() => Text(VIEW + "/FightText") == "領取獎勵" || DateTime.Now > end, int.MaxValue);
        Assert.Equal("領取獎勵", Text(VIEW + "/FightText"));
        Frames(20);
        Tap(VIEW + "/FightButton");
        GameRun.Until(() => Find(Window("ExploreDoubleWindow") + "confirmButton") != null);
        Assert.Equal("第1層", Text(Window("ExploreDoubleWindow") + "package0/titleText"));
        Assert.Null(Find(Window("ExploreDoubleWindow") + "package1"));
        Tap(Window("ExploreDoubleWindow") + "confirmButton");
        GameRun.Until(() => Find(VIEW + "/FightTextNoUse") != null && Text(VIEW + "/FightTextNoUse") == "已完成");
        Assert.Equal(coin + 20, Data.bagService.itemEcoin.amount);

        Frames(20);
        Tap(VIEW + "/ResetButton");
        GameRun.Until(() => Text(VIEW + "/FloorNumber") == "1" && Text(VIEW + "/FightText") == "挑戰");
        Assert.Equal("0/1", Text(VIEW + "/ResetNumber"));
        // No reset left: only the unusable button shows, and a tap asks nothing.
        Assert.Null(Find(VIEW + "/ResetButton"));
        Assert.NotNull(Find(VIEW + "/ResetButtonNoUse"));
        Frames(20);
        TeldatiaModuleManager.guiModule.ChangeViewToTrialTower(TrialTowerService.ChangeViewType.home);
        GameRun.Until(() => Find(VIEW + "/ResetButtonNoUse") != null && Text(VIEW + "/ResetNumber") == "0/1");
        Assert.False(Data.trialService.IsCanReset());
    }

    [Fact]
    public void LeavingTheBattleChangesNothingOnTheFloor()
    {
        OpenTower();
        int[] enemyHp = Data.trialService.DefendTeamHpList.Select(x => x.HP).ToArray();

        StartFight();
        Packet.PartnerHP[] startHp = Data.trialService.AttackTeamHpList;
        ((View)BattleManager.battleView).OnBack();
        GameRun.Until(() => Find(VIEW + "/FightText") != null && Text(VIEW + "/FightText") == "挑戰");

        Assert.Equal(enemyHp, Data.trialService.DefendTeamHpList.Select(x => x.HP).ToArray());
        Assert.False(Data.trialService.IsCanGetReward());
        Assert.All(startHp, x => Assert.Equal(x.HP, Data.trialService.GetPlayerPartnerHP(x.partnerId)));
    }

    [Fact]
    public void TheFirstFloorHasNothingToSearch()
    {
        OpenTower();

        Tap(VIEW + "/StartSerachButton");
        Frames(5);

        Assert.Null(Find(Window("NewMessageWindow") + "confirmButton"));
        Assert.False(Data.trialService.IsSearchState());
        Assert.Equal("1/1", Text(VIEW + "/SearchNumber"));
    }
}
