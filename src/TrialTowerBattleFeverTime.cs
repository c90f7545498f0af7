/*
 * Fever time for trial tower battles, which buffs whichever side last added to the gauge. Start
 * casts the battle's actor manager to TrialTowerActorManager, so any other type throws an
 * InvalidCastException. Reaching the maximum starts fever here only for the enemy side, and the
 * maximum sound plays only for the hero side. Start and stop both pick Attackers or Defenders from
 * lastAddHero.group and skip empty slots and dead heroes; start also plays the burst effect at
 * each hero, plus a sound for the hero side.
 */
using Assets.Scripts.Battle.Model;
using UnityEngine;

/// <summary>
/// 王之試煉專用的FEVERTIME
/// </summary>
public class TrialTowerBattleFeverTime : BattleFeverTime {
    private TrialTowerActorManager trialTowerActorManager;
    protected override void Start() {
        base.Start();
        trialTowerActorManager = (TrialTowerActorManager)BattleManager.actorManager;
    }

    protected override void FeverMax() {
        if (lastAddHero.group == (int)Hero.HeroGroupType.ENEMY) {
            StartFeverTime();
        }
    }

    protected override void FeverMaxPlaySound() {
        if (lastAddHero.group == (int)Hero.HeroGroupType.HERO) {
            base.FeverMaxPlaySound();
        }
    }
    protected override void StartFeverTimeSet() {
        TeldatiaDebug.Log("加FeverBuff到角色上");
        Hero[] group = null;
        switch (lastAddHero.group) {
            case (int)Hero.HeroGroupType.HERO:
                group = trialTowerActorManager.Attackers;
                TeldatiaModuleManager.audioMoule.PlaySE("se_soul_blast");
                break;

            case (int)Hero.HeroGroupType.ENEMY:
                group = trialTowerActorManager.Defenders;
                break;
        }

        foreach (var item in group) {
            if (item == null || (item != null && item.model.IsDie()))
                continue;

            item.AddFeverBuff();
            BattleManager.effectManager.PlayFeverBormAt(item.effectRoot.transform.position);
        }
    }

    protected override void StopFeverTimeSet() {
        TeldatiaDebug.Log("移除FeverBuff");
        Hero[] group = null;
        // The side is read from lastAddHero again at stop time, so the buff is removed from
        // whichever side added to the gauge last.
        switch (lastAddHero.group) {
            case (int)Hero.HeroGroupType.HERO:
                group = trialTowerActorManager.Attackers;
                break;

            case (int)Hero.HeroGroupType.ENEMY:
                group = trialTowerActorManager.Defenders;
                break;
        }

        foreach (Hero item in group) {
            if (item == null || (item != null && item.model.IsDie()))
                continue;

            item.RemoveFeverBuff();
        }
    }


}
