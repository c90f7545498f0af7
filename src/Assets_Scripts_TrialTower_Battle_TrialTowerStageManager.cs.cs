/*
 * Runs a trial tower battle on top of StageManager: BattleLoading caches the tower actor manager
 * and view, and ReadyRoutine loads each hero's starting HP/SP from trialService before BattleStart
 * places both teams, plays a short intro and starts the countdown. The field thisDefendersAI
 * tracks the defender in play, and NotifyDie and ChangeHero3D bring the next living hero out at
 * the spot of the fallen or replaced one. The battle ends when a side has no living hero, when the
 * timer fires or on QuitGame, and each of these runs ReportRoutine. ReportRoutine records HP/SP
 * changes against the starting values and sends the result through trialService.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Battle;
using Assets.Scripts.Battle.CrossArea;
using Assets.Scripts.Battle.Model;
using Assets.Scripts.Battle.Event;

public class TrialTowerStageManager : StageManager
{
    /// <summary>
    /// Cast copy of BattleManager.actorManager, set in BattleLoading; every later method reads
    /// teams through it.
    /// </summary>
    private TrialTowerActorManager actorManager;
    private TrialTowerBattleView towerBattleView;
    /// <summary>
    /// Defender currently in play: first set in TakeOutHeros, then replaced in NotifyDie and
    /// ChangeHero3D; loot drops at its position on victory.
    /// </summary>
    public Hero thisDefendersAI;
    /// <summary>
    /// Set only by QuitGame; makes ReportRoutine record QUIT and skip the result banner and loot.
    /// </summary>
    private bool isQuitGame = false;

    public TrialTowerStageManager()
    {
    }

    public override System.Collections.IEnumerator BattleLoading()
    {
        // Both casts must run before ReadyRoutine, since every later method uses these fields.
        actorManager = (TrialTowerActorManager)BattleManager.actorManager;
        towerBattleView = (TrialTowerBattleView)BattleManager.battleView;
        towerBattleView.CreateBottomHpSpList();
        yield return StartCoroutine(LoadBattleBgmRoutine());
    }

    public override System.Collections.IEnumerator ReadyRoutine()
    {
        initializerFinish = true;
        PlayBattleBgm();
        SetInitAutoAttackMove();
        EnableInput(false, true);
        // Runs before BattleStart so that the HP > 0 checks there and in TakeOutHeros see the
        // server values, not default HP.
        SetHeroInitHpSp();
        towerBattleView.SetClickedUIActived(true);
        yield return StartCoroutine(BattleStart());
        // Started without waiting; this class's BattleRoutine ends at once.
        StartCoroutine(BattleRoutine());
        yield break;
    }

    protected override System.Collections.IEnumerator BattleStart()
    {
        // Must run before the removals below: TakeOutHeros assigns thisDefendersAI, so removing it
        // earlier would remove null.
        SetupHeroPosition();

        // Intro list of every hero except the player's own thisHero and the defender in play,
        // which stay out during the intro.
        List<Hero> runHero = new List<Hero>();
        runHero.AddRange(actorManager.Attackers);
        runHero.AddRange(actorManager.Defenders);
        runHero.Remove(thisHero);
        runHero.Remove(thisDefendersAI);

        towerBattleView.trialTowerBattleViewTop.timeStatus.SetActive(true);
        yield return new WaitForSeconds(1f);
        if (towerBattleView.trialTowerBattleViewTop.vSEffect != null)
        {
            towerBattleView.trialTowerBattleViewTop.vSEffect.SetActive(true);
        }

        foreach (Hero current in runHero)
        {
            // Dead heroes, including those loaded at 0 HP, get no intro command but are still
            // taken back in the second loop.
            if (current == null || current.GetHP() <= 0f)
            {
                continue;
            }

            // Defender-player heroes are resumed only for the half-second intro and paused again
            // below.
            if (current.group == (int)Hero.Group.DEFENSER_PLAYER)
            {
                current.Resume();
            }
            // Target point 20 units behind the hero's facing direction.
            Vector3 point = current.transform.position + current.transform.forward * -20f;
            current.OnNotification(this, NormalEventArgs.GetInstance(new object[] { "fingerDown", point }));
        }

        yield return new WaitForSeconds(.50f);

        foreach (Hero current in runHero)
        {
            if (current == null)
            {
                continue;
            }

            if (current.group == (int)Hero.Group.DEFENSER_PLAYER)
            {
                current.Pause();
            }
            TakeBack(current);
        }

        yield return new WaitForSeconds(.67f);
        // Stops the VS effect animation once the 1.67 seconds of intro waits have passed.
        towerBattleView.trialTowerBattleViewTop.vSEffect.GetComponent<Animator>().enabled = false;

        towerBattleView.ShowTimeAlarm(true);
        StartInitAlarm();
        BattleManager.cameraManager.EnableMoving(BattleManager.stageManager.thisHero);
        EnableInput(true, true);
        // The defender in play is resumed last, after input and the alarm are live.
        thisDefendersAI.Resume();
    }

    protected override System.Collections.IEnumerator BattleRoutine()
    {
        yield break;
    }

    public void SetupHeroPosition()
    {
        // Only points in area 1 are used, and only those of type End, sorted by index, become
        // spawn slots.
        var crossAreaPoints = StageRoot.go.GetComponentsInChildren<CrossAreaPoint>()
                                .Where(x => x.area == 1);

        var beginEnumerable = crossAreaPoints.Where(x => x.type == CrossAreaPoint.Type.End)
                                .OrderBy(x => x.index)
                                .Select(x => x.transform);

        var a_begin = beginEnumerable.ToList();
        TakeOutHeros(a_begin);
    }

    /// <summary>
    /// Attacker slot i goes to point i, and only slot 0 passes true; defender slot i goes to point
    /// i + 3, so three defenders need six points. Null slots are skipped but keep their point.
    /// </summary>
    protected override void TakeOutHeros(List<Transform> f_begin)
    {
        var attackers = actorManager.Attackers;
        for (int i = 0; i < attackers.Length; i++)
        {
            if (attackers[i] == null)
            {
                continue;
            }
            if (i == 0)
            {
                TakeOut(attackers[i], f_begin[i], true);
            }
            else
            {
                TakeOut(attackers[i], f_begin[i], false);
            }
        }

        var defenders = actorManager.Defenders;
        for (int i = 0; i < defenders.Length; i++)
        {
            if (defenders[i] == null)
            {
                continue;
            }
            TakeOut(defenders[i], f_begin[i + 3], false);
        }
        // Chooses the first defender with HP above zero, so a defender loaded at 0 HP is passed
        // over.
        thisDefendersAI = defenders.FirstOrDefault(x => x != null && x.GetHP() > 0);
    }

    protected override void StartInitAlarm()
    {
        // Counts only filled slots: 1 attacker gets 600 seconds, 2 get 300, 3 get 180; any other
        // count starts no alarm.
        var attackers = actorManager.Attackers.ToList();
        attackers.RemoveAll(x => x == null);
        switch (attackers.Count)
        {
            case 1:
                towerBattleView.InitAlarm(10 * 60f, TimeUpGameOver); break;
            case 2:
                towerBattleView.InitAlarm(5 * 60f, TimeUpGameOver); break;
            case 3:
                towerBattleView.InitAlarm(3 * 60f, TimeUpGameOver); break;
        }
    }

    public override void NotifyDie(Hero diedHeroController)
    {
        // Checked before any swap; when it is false, each side still has a living hero, so
        // nextHero below is not null.
        bool isGameOver = IsGameOver();
        // 如果遊戲不需要結束
        if (isGameOver == false)
        {
            // 尋找下一個存活角色
            if (diedHeroController.group == (int)Hero.Group.ATTACKER_AI)
            {
                Hero nextHero = actorManager.Attackers.FirstOrDefault(x => x != null && x.GetHP() > 0);
                // The next attacker appears where the fallen one stood and gets its parameters
                // through SwitchHeroParameters.
                TakeOut(nextHero, diedHeroController.transform, true);
                SwitchHeroParameters(nextHero, diedHeroController);
                BattleManager.battleView.ChangeHeroUI(nextHero.index);
            }
            else if (diedHeroController.group == (int)Hero.Group.DEFENSER_PLAYER)
            {
                Hero nextHero = actorManager.Defenders.FirstOrDefault(x => x != null && x.GetHP() > 0);
                // The new defender is moved to the fallen one's spot only when the fallen one was
                // the defender in play; it is buffed, resumed and made current in either case.
                if (diedHeroController == thisDefendersAI)
                {
                    TakeOut(nextHero, diedHeroController.transform, false);
                }
                nextHero.AddChangeHeroInvincibleBuff();
                BattleManager.battleView.ChangeHeroUI(nextHero.index);
                nextHero.Resume();
                thisDefendersAI = nextHero;
            }
        }

        // The coroutine runs until its first yield before SP is zeroed and the death UI is set.
        StartCoroutine(DieCoroutine(diedHeroController, isGameOver));
        diedHeroController.model.attributes.sp.value = 0;
        BattleManager.battleView.SetHeroDieUI(diedHeroController.index);
    }

    protected override System.Collections.IEnumerator DieCoroutine(Hero heroController, bool isGameOver)
    {
        yield return StartCoroutine(BattleManager.buffManager.RemoveActorAllBuff(heroController));
        heroController.AnimatorPlay(AnimStateName.Dead);
        heroController.GetComponentInChildren<Collider>().enabled = false;
        // When the game is over there is no TakeBack, so the last fallen hero stays where it fell.
        if (isGameOver)
        {
            StartCoroutine(ReportRoutine(IsPlayerLose()));
        }
        else
        {
            yield return new WaitForSeconds(1f);
            TakeBack(heroController);
        }
    }

    public override void ChangeHero3D(Hero nextHero, Hero oldHero)
    {
        // Attackers use the base swap; defenders are swapped here, taking the old hero's spot, and
        // the old one is taken back and paused. Other groups do nothing.
        switch (nextHero.group)
        {
            case (int)Hero.Group.ATTACKER_AI:
                base.ChangeHero3D(nextHero, oldHero);
                break;
            case (int)Hero.Group.DEFENSER_PLAYER:
                TakeOut(nextHero, oldHero.transform, false);
                nextHero.Resume();
                thisDefendersAI = nextHero;
                TakeBack(oldHero);
                oldHero.Pause();
                break;
        }
    }

    protected bool IsGameOver()
    {
        // True when either team has no hero with HP above zero; an empty or all-null team counts
        // as wiped.
        return actorManager.Attackers.FirstOrDefault(x => x != null && x.GetHP() > 0) == null ||
               actorManager.Defenders.FirstOrDefault(x => x != null && x.GetHP() > 0) == null;
    }

    protected bool IsPlayerLose()
    {
        // A loss means only the attacker team is wiped; a wiped defender team alone counts as a
        // win.
        return actorManager.Attackers.FirstOrDefault(x => x != null && x.GetHP() > 0) == null;
    }

    protected override System.Collections.IEnumerator ReportRoutine(bool isPlayerLose)
    {
        // Stops a second report, for example a death after a time-up, from recording and sending
        // the result twice.
        if (isEndGame)
        {
            yield break;
        }
        EndGame();
        // Waits at least one frame, then more frames for as long as IsUltShow stays true.
        do
        {
            yield return null;
        } while (IsUltShow);

        yield return StartCoroutine(TrialTowerDropLoot(isPlayerLose));
        towerBattleView.SetClickedUIActived(false);

        if (isQuitGame)
        {
            RecordBothHpSp((int)TrialTowerBattleEndStatus.QUIT);
        }
        else
        {
            if (isPlayerLose)
            {
                towerBattleView.trialTowerBattleViewTop.ShowActiveLose();
            }
            else
            {
                towerBattleView.trialTowerBattleViewTop.ShowActiveVictory();
            }

            // TimeUp is checked before the loss flag, so a time-up is recorded as TIMEOVER
            // whatever the banner shows.
            if (TimeUp)
            {
                RecordBothHpSp((int)TrialTowerBattleEndStatus.TIMEOVER);
            }
            else
            {
                RecordBothHpSp((int)TrialTowerBattleEndStatus.WIN_LOSE);
            }
        }

        yield return new WaitForSeconds(1f);

        // The packet's flag is the inverse of isPlayerLose: true for a win or time-up, false for a
        // loss or quit.
        TeldatiaModuleManager.dataModule.trialService.SendBattleEndPacket(!isPlayerLose);
    }

    private void SetHeroInitHpSp()
    {
        var attackers = actorManager.Attackers;
        var attackTeamHp = dataModule.trialService.AttackTeamHpList;
        for (int i = 0; i < attackers.Length; i++)
        {
            if (attackers[i] == null)
            {
                continue;
            }
            var hero = attackers[i];
            // Rows are matched by partner id, not by slot; a hero with no row logs an error and
            // keeps its current HP/SP.
            var hpData = attackTeamHp.FirstOrDefault(x => x.partnerId == hero.partner.id);
            if (hpData == null)
            {
                TeldatiaDebug.LogError(string.Format("角色沒血量資訊:" + hero.partner.id));
                continue;
            }
            hero.model.attributes.hp.value = hpData.HP;
            hero.model.attributes.sp.value = hpData.SP;
        }

        var defenders = actorManager.Defenders;
        var defendTeamHp = dataModule.trialService.DefendTeamHpList;
        for (int i = 0; i < defenders.Length; i++)
        {
            if (defenders[i] == null)
            {
                continue;
            }
            var hero = defenders[i];
            var hpData = defendTeamHp.FirstOrDefault(x => x.partnerId == hero.partner.id);
            if (hpData == null)
            {
                TeldatiaDebug.LogError(string.Format("角色沒血量資訊:" + hero.partner.id));
                continue;
            }
            hero.model.attributes.hp.value = hpData.HP;
            hero.model.attributes.sp.value = hpData.SP;
        }
    }

    /// <summary>
    /// index is a TrialTowerBattleEndStatus value. Each slot sends one entry, and a null slot sends
    /// a default entry, so entries line up with team slots.
    /// </summary>
    private void RecordBothHpSp(int index)
    {
        List<Packet.PartnerHP> attackHpSp = new List<Packet.PartnerHP>();
        var attackTeamHp = dataModule.trialService.AttackTeamHpList;
        var attackers = actorManager.Attackers;
        for (int i = 0; i < attackers.Length; i++)
        {
            if (attackers[i] == null)
            {
                attackHpSp.Add(new Packet.PartnerHP());
                continue;
            }
            long partnerId = attackers[i].partner.id;
            var hpData = attackTeamHp.FirstOrDefault(x => x.partnerId == partnerId);
            float reduceHp = 0;
            float reduceSp = 0;
            switch (index)
            {
                case (int)TrialTowerBattleEndStatus.WIN_LOSE:
                    // Change from the starting value, for example HP 640 now against 1000 at the
                    // start gives -360; the int cast drops any fraction toward zero.
                    reduceHp = attackers[i].model.attributes.hp.value - hpData.HP;
                    reduceSp = attackers[i].model.attributes.sp.value - hpData.SP;
                    break;
                case (int)TrialTowerBattleEndStatus.TIMEOVER:
                    // A time-up reports the full starting amount as lost, for example -1000 for
                    // 1000 HP, whatever the hero has left.
                    reduceHp = 0 - hpData.HP;
                    reduceSp = 0 - hpData.SP;
                    break;
                case (int)TrialTowerBattleEndStatus.QUIT:
                    // A quit reports no change; any status outside these three also leaves both
                    // values at 0.
                    reduceHp = 0;
                    reduceSp = 0;
                    break;
            }

            attackHpSp.Add(new Packet.PartnerHP
            {
                partnerId = partnerId,
                HP = (int)reduceHp,
                SP = (int)reduceSp
            });
        }
        // Attack deltas are handed over before the defender loop builds its own list the same way.
        dataModule.trialService.SetupBattleEndAttackHp(attackHpSp.ToArray());


        List<Packet.PartnerHP> defendHpSp = new List<Packet.PartnerHP>();
        var defendTeamHp = dataModule.trialService.DefendTeamHpList;
        var defenders = actorManager.Defenders;
        for (int i = 0; i < defenders.Length; i++)
        {
            if (defenders[i] == null)
            {
                defendHpSp.Add(new Packet.PartnerHP());
                continue;
            }
            long partnerId = defenders[i].partner.id;
            var hpData = defendTeamHp.FirstOrDefault(x => x.partnerId == partnerId);
            float reduceHp = 0;
            float reduceSp = 0;
            switch (index)
            {
                case (int)TrialTowerBattleEndStatus.WIN_LOSE:
                    reduceHp = defenders[i].model.attributes.hp.value - hpData.HP;
                    reduceSp = defenders[i].model.attributes.sp.value - hpData.SP;
                    break;
                case (int)TrialTowerBattleEndStatus.TIMEOVER:
                    reduceHp = 0 - hpData.HP;
                    reduceSp = 0 - hpData.SP;
                    break;
                case (int)TrialTowerBattleEndStatus.QUIT:
                    reduceHp = 0;
                    reduceSp = 0;
                    break;
            }

            defendHpSp.Add(new Packet.PartnerHP
            {
                partnerId = partnerId,
                HP = (int)reduceHp,
                SP = (int)reduceSp
            });
        }
        dataModule.trialService.SetupBattleEndDefendHp(defendHpSp.ToArray());
    }

    public override void TimeUpGameOver()
    {
        TimeUp = true;

        // Passed as not a loss, so a time-up shows the victory banner and sends true, while TimeUp
        // still records TIMEOVER and blocks loot.
        StartCoroutine(ReportRoutine(false));
    }

    public void QuitGame()
    {
        isQuitGame = true;
        // Passed as a loss, but isQuitGame makes ReportRoutine skip the banners and record QUIT.
        StartCoroutine(ReportRoutine(true));
    }

    IEnumerator TrialTowerDropLoot(bool isPlayerLose)
    {
        // Loot drops only on a normal win, where no flag is set and the player has not lost.
        if (isQuitGame || TimeUp || isPlayerLose)
        {
            yield break;
        }
        // After the last defender falls no swap happens, so thisDefendersAI is still that hero and
        // the loot appears where it fell.
        BattleManager.lootManager.TrialTowerAdd(thisDefendersAI.transform.position);
        yield return new WaitForSeconds(2.5f);
    }
}
