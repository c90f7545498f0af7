/*
 * Attaches a PlayMaker FSM to an actor and gives it a set of queries and actions to work with.
 * Initialize loads an FSM template, keyed by the actor's AI name, through the asset module, and
 * adds it as a component. Lifecycle hooks forward to that FSM as named events. The other public
 * members read the actor model, search for targets, or move, attack and cast through the Actor.
 * Actors are looked up by id in BattleManager.actorManager.all, and 0 is used as the "no target"
 * id. currentTarget is the only targeting state kept between calls, and it is written only for
 * monsters.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class AIController : Controller
{	
    /// <summary>
    /// Stays null until Initialize finishes, so SendEvent drops any event that arrives earlier.
    /// </summary>
    protected PlayMakerFSM fsm;
    /// <summary>
    /// Sticky target for monsters, assigned only when a monster's scope search picks someone.
    /// </summary>
    Actor currentTarget;


    /// <summary>
    /// The key is queued and the coroutine waits on the asset module's own coroutine before Load is
    /// called, so the template is only read once loading has completed; the PlayMakerFSM component
    /// is added after that.
    /// </summary>
    public override IEnumerator Initialize()
    {
        AssetWork work = TeldatiaModuleManager.assetModule.CreateWork();
        string key = gameObject.GetComponent<Actor>().GetAIName();
        work.Add(key);
        yield return work.assetModule.StartCoroutine(work.Wait());
        FsmTemplate template = work.Load<FsmTemplate>(key);
        fsm = gameObject.AddComponent<PlayMakerFSM>();
        fsm.SetFsmTemplate(template);
    }

    /// <summary>
    /// Each hook maps to an EventName member; OnHit sends nothing.
    /// </summary>
    public override void OnDying()			{ SendEvent(EventName.DYING); }
    public override void OnDie()			{ SendEvent(EventName.DEAD); }
    public override void OnPause()			{ SendEvent(EventName.PAUSE); }
    public override void OnResume()			{ SendEvent(EventName.RESUME); }
    public override void OnHit()			{ }
    public override void OnCrit()			{ SendEvent(EventName.ISCRIT); }
    public override void OnFallDown()        { SendEvent(EventName.FALLDOWN); }


    #region 事件驅動

    /// <summary>
    /// The enum member's name becomes the FSM event string, e.g. EventName.DYING sends "DYING".
    /// </summary>
    public void SendEvent(EventName e)		{ if (fsm != null) fsm.SendEvent(e.ToString()); }
    /// <summary>
    /// Disable and Enable switch the component itself rather than sending an event, so they need
    /// Initialize to have completed.
    /// </summary>
    public override void Disable()          { fsm.enabled = false; }
    public override void Enable()           { fsm.enabled = true; }

    #endregion

    #region 條件檢查

    public float GetHP()					{ return actor.model.attributes.hp.value; }
    public float GetMaxHP()				    { return actor.model.attributes.hp.max; }
    public float GetSpeed()					{ return actor.model.currentSpeed; }
    public float GetAtkSpeed()				{ return actor.model.attributes.atkSpeed.value; }
    /// <summary>
    /// Actors without a Hero component report a range of 0.
    /// </summary>
    public float GetAtkRange()              { Hero hero = GetComponent<Hero>(); float range = (hero != null) ? hero.hModel.attackRange : 0; return range; }

    #endregion

    #region 索敵
    /// <summary>
    /// Builds a candidate list by actor kind, keeps those within scope by 3D distance, then picks
    /// one and returns its model id, or 0 when none qualifies. Heroes always pick the nearest.
    /// Monsters pick by id parity and remember the result in currentTarget.
    /// </summary>
    public virtual int FindTargetInScope(float scope)
    {
        List<Actor> candidates = new List<Actor>();

        if(actor is Hero)
        {
            // A HERO-group hero considers every monster, while Attacker or Defender heroes
            // consider living heroes of other groups; any other group gets no candidates and the
            // method returns 0.
            if (actor.group == Constants.GroupList.HERO)
                foreach (Monster m in BattleManager.actorManager.monsters) candidates.Add(m);

            else if (actor.group == Constants.GroupList.Attacker || actor.group == Constants.GroupList.Defender)
                foreach (Hero h in BattleManager.actorManager.heros)
                    if (h != null && !h.IsDie() && h.group != actor.group) candidates.Add(h);
        }
        else if (actor is Monster)
        {
            // 怪物只鎖一個人類，直到死亡或離場才會換目標。

            if(currentTarget != null &&
            currentTarget.gameObject.activeSelf &&
            IsHeroInStage(currentTarget.model.id))
            {
                // A locked target is returned without a range check, so it stays chosen even after
                // leaving scope, as long as it is active and passes IsHeroInStage.
                return currentTarget.model.id;
            }

            foreach (Hero h in BattleManager.actorManager.heros)
                if (h != null && h.gameObject.activeSelf && !h.IsDie()) candidates.Add(h);
        }

        candidates.RemoveNullOrMissing();
        Vector3 thisPosition = transform.position;
        // The query is lazy and runs inside whichever branch uses it; the scope test is inclusive,
        // so a candidate at exactly scope counts.
        var enemiesInScope = candidates.Select(x => new { obj = x, dist = Vector3.Distance(thisPosition, x.transform.position) }).Where(x => x.dist <= scope);

        if (actor is Hero)
        {
            // 找出最近的敵人
            var target = enemiesInScope.OrderBy(x => x.dist).FirstOrDefault();
            // FirstOrDefault gives null on an empty sequence, which becomes id 0.
            return (target == null) ? 0 : target.obj.model.id;
        }
        else if (actor is Monster)
        {
            // C# keeps the dividend's sign, so id 7 gives 1 (nearest), id 8 gives 0 (farthest) and
            // id -3 gives -1, which also falls into the farthest branch.
            int parity = actor.model.id % 2;

            // 奇數找最近
            if (parity == 1)
            {
                var target = enemiesInScope.OrderBy(x => x.dist).FirstOrDefault();
                if (target != null) currentTarget = target.obj;
                return (target == null) ? 0 : target.obj.model.id;
            }
            // 偶數找最遠
            else
            {
                // Sorting by negated distance puts the farthest first; OrderBy is stable, so equal
                // distances keep candidate-list order.
                var target = enemiesInScope.OrderBy(x => -x.dist).FirstOrDefault();
                if (target != null) currentTarget = target.obj;
                return (target == null) ? 0 : target.obj.model.id;
            }
        }

        // Reached only by actors that are neither Hero nor Monster.
        return 0;
    }

    /// <summary>
    /// Measures on the horizontal x/z plane only, unlike the 3D distance in FindTargetInScope:
    /// positions (0,5,0) and (3,0,4) give 5 here but about 7.07 in 3D.
    /// </summary>
    public virtual float GetDistance(int id)
    {
        Actor other = BattleManager.actorManager.all[id];
        Vector2 otherPosition = new Vector2(other.transform.position.x, other.transform.position.z);
        Vector2 thisPosition = new Vector2(transform.position.x, transform.position.z);
        return Vector2.Distance(otherPosition, thisPosition);
    }

    /// <summary>
    /// True only when the id belongs to the stage's thisHero or friendHero and its entry exists
    /// with HP not below zero; an HP of exactly 0 still passes.
    /// </summary>
    public bool IsHeroInStage(int id)
    {
        if (BattleManager.actorManager.all[id] == null || BattleManager.actorManager.all[id].GetHP() < 0f) return false;
        if (BattleManager.stageManager.friendHero != null)
        {
            return(BattleManager.stageManager.thisHero.model.id == id || 
            BattleManager.stageManager.friendHero.model.id == id);
        }
        else
        {
            return BattleManager.stageManager.thisHero.model.id == id;
        }
    }

    /// <summary>
    /// Returns 0 when nothing has hit this actor yet.
    /// </summary>
    public int GetLastAttacker() { return (actor.model.lastAttacker == null) ? 0 : actor.model.lastAttacker.model.id; }
    public Vector3 GetPosition(int id) { return BattleManager.actorManager.all[id].transform.position; }

    /// <summary>
    /// The base version always answers "no target".
    /// </summary>
    public virtual int GetAttackTarget()
    {
        return 0;
    }

    public int GetThisHero() { return BattleManager.stageManager.thisHero.model.id; }

    #endregion
	
    #region 行動

    public int id
    {
        get { return actor.model.id; }
    }

    public void Idle()                                                  { actor.Idle(); }

    /// <summary>
    /// In the base class, both StopMovingAndIdle and StopMoving only call actor.Idle.
    /// </summary>
    public virtual void StopMovingAndIdle()
    {
        actor.Idle();
    }

    public virtual void StopMoving()
    {
        actor.Idle();
    }

    public void AttackRandomly()                                        { actor.AttackRandomly(); }
    //播放動畫用
    public void SetMoveTarget(Vector3 target, string animationStateName)               { if (actor.IsRepelFly()) return; actor.fsm.OnNotification(actor, Assets.Scripts.Battle.Event.NormalEventArgs.GetInstance("move", target)); }
    /// <summary>
    /// Uses the other actor's position at call time, so a moving target needs repeated calls; here
    /// the sender is the target rather than this actor.
    /// </summary>
    public void Chase(int id)                                           
    { 
        var other = BattleManager.actorManager.all[id];
        if (other == null) return;
        if (actor.IsRepelFly()) return;
        actor.fsm.OnNotification(other, Assets.Scripts.Battle.Event.NormalEventArgs.GetInstance("move", other.transform.position));
    }
    /// <summary>
    /// attackTarget is updated before the repel check, so a repel-flying actor still changes target
    /// but sends no "attack" notification.
    /// </summary>
    public void Attack(int id, int attId)
    {
        Actor otherActor = actor.GetTarget(id);
        if (otherActor != null)
            actor.attackTarget = otherActor;

        if (actor.IsRepelFly()) return;
        actor.fsm.OnNotification(actor, Assets.Scripts.Battle.Event.NormalEventArgs.GetInstance("attack", id, attId));
    }
	
    public void RemoveThis()                                            { actor.RemoveThis(); }

    public void FallDown()                                              { actor.FallDown(); }
    
    public void GetUp()                                                 { actor.GetUp(); }
    
    public void Resume()                                                { actor.Resume(); }

    public void IsActorHide(bool isHide)                                { actor.IsActorHide(isHide); }

    /// <summary>
    /// 位移
    /// </summary>
    public void PlaySkillDisplacement(int skillID, Vector3 target, float delayTime, float moveTime, float speedScale) { actor.PlaySkillDisplacement(skillID, target, delayTime, moveTime, speedScale); }

    // 有攻擊對象時，鎖定攻擊對象的方向，但是不強制轉向。
    public void OnlyDirection(int id)                                   { actor.OnlyDirection(id); }
    public void CircleMove(int isForward, int isRight, bool runAnima) { actor.CircleMove(isForward, isRight, runAnima); }
    public void ChangeMoveSpeedScale(float speedAdd) { actor.SetMoveSpeedScale(speedAdd); }

    public void PlayActiveSkill(int index)
    {
        actor.PlayActiveSkill(index);
    }

    #endregion

    #region 公版

    public void RunAway(int id)                                         { actor.RunAway(id); }

    /// <summary>
    /// With isBack set, tagPos is ignored and the roll goes 5 units behind the current facing.
    /// </summary>
    public void Roll(Vector3 tagPos, bool isBack)
    {
        if (isBack)
        {
            tagPos = transform.position + transform.forward * -5;
        }
        actor.Roll(tagPos);
    }

    public void SetAutoAttack(bool set)
    {
        Hero hero = GetComponent<Hero>();
        if (hero != null)
        {
            hero.SetAutoAttack(set);
        }
    }

    /// <summary>
    /// The default point is 5 units off the target's right side, scaled by isRight (1 right, -1
    /// left, 0 the target itself). If the angle between the target's forward and the direction to
    /// this actor is over 80°, i.e. this actor is beside or behind it, the point moves to distance
    /// units behind the target. An unknown id returns this actor's own position, and the local
    /// actor here hides the field of the same name.
    /// </summary>
    public Vector3 AroundToTheBack(int id, int isRight, float distance)
    {
        if (BattleManager.actorManager.all.ContainsKey(id))
        {
            Actor actor = BattleManager.actorManager.all[id];
            Vector3 tagPos = actor.transform.position + actor.transform.right * 5 * isRight;
            float angle = Vector3.Angle(transform.position - actor.transform.position, actor.transform.forward);
            if (angle > 80)
            {
                tagPos = actor.transform.position + actor.transform.forward * -distance;
            }
            return tagPos;
        }
        else
        {
            return transform.position;
        }
    }

    /// <summary>
    /// Returns false when any hero of the same group is already in ult, when the skill slot is
    /// empty, or when SP is below the skill's cost.
    /// </summary>
    public bool canUseUlt(int skillIndex)
    {
        Actor[] actors = null;
        Hero hero = GetComponent<Hero>();
        SkillData skillData = hero.model.skillDatas[skillIndex];
        actors = BattleManager.actorManager.heros.Where(x => x.model.states.isUlt && x.group == hero.group).ToArray();

        if (actors.Length > 0)
        {
            return false;
        }
        if (skillData == null)
        {
            return false;
        }
        else if (hero.model.attributes.sp.value < skillData.spCost)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Makes no SP or ult-state checks of its own; those are in canUseUlt. It stops auto attack,
    /// pauses the hero, adds an Ult component on first use and takes the SP cost unless Unlimited
    /// is set. The ult coroutine runs on this controller.
    /// </summary>
    public void PlayUltSkill(int skillIndex, bool Unlimited = false)
    {
        if (actor.IsRepelFly()) return;
        Hero hero = GetComponent<Hero>();
        hero.SetAutoAttack(false);
        hero.Pause();
        Ult ult = hero.gameObject.GetComponent<Ult>();
        if (ult == null)
        {
            ult = hero.gameObject.AddComponent<Ult>();
        }
        SkillData skillData = hero.model.skillDatas[skillIndex];
        if (!Unlimited)
        {
            hero.model.attributes.sp.value -= skillData.spCost;
        }
        StartCoroutine(ult.NoCameraWorkPlay(skillData, hero, skillIndex));
    }

    /// <summary>
    /// Sets the transform directly, 2 units behind the stage's thisHero along its facing, with no
    /// movement notification.
    /// </summary>
    public void Teleport()
    {
        Actor actor = BattleManager.actorManager.all[GetThisHero()];
        Vector3 targetPos = actor.transform.position + actor.transform.forward * -2;
        this.transform.position = targetPos;
    }
    #endregion
}
