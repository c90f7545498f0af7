/// <summary>
/// Commands and queries for a battle actor: movement, attacks, skills and state changes, with other
/// actors named by int id.
/// </summary>
public interface IActor
{
	int id { get; }

	void AttackRandomly();

	void SetMoveTarget(UnityEngine.Vector3 target, string animationStateName);

	/// <summary>
	/// attId is 1 when callers omit it.
	/// </summary>
	void Attack(int id, int attId = 1);

	void Idle();

	float GetHP();

	float GetMaxHP();

	float GetSpeed();

	float GetAtkSpeed();

	float GetAtkRange();

	/// <summary>
	/// Returns an actor id as an int, so the result can be passed straight to Attack, Chase or
	/// GetDistance.
	/// </summary>
	int FindTargetInScope(float scope);

	void Chase(int id);

	void StopMovingAndIdle();

	void StopMoving();

	float GetDistance(int id);

	int GetLastAttacker();

	UnityEngine.Vector3 GetPosition(int id);

	void RemoveThis();

	void RunAway(int id);

	int GetAttackTarget();

	int GetThisHero();

	void FallDown();

	void GetUp();

	void PlayActiveSkill(int index);

	void IsActorHide(bool isHide);

	void PlaySkillDisplacement(int skillID, UnityEngine.Vector3 target, float delayTime, float moveTime, float speedScale);

	void OnlyDirection(int id);

	/// <summary>
	/// isForward and isRight are ints rather than bools, while runAnima is a bool.
	/// </summary>
	void CircleMove(int isForward, int isRight, bool runAnima);

	void ChangeMoveSpeedScale(float speedAdd);

	void Roll(UnityEngine.Vector3 tagPos, bool isBack = false);

	void SetAutoAttack(bool @set);

	/// <summary>
	/// distance is 2 when omitted, and isRight is an int as in CircleMove.
	/// </summary>
	UnityEngine.Vector3 AroundToTheBack(int id, int isRight, float distance = 2f);

	bool canUseUlt(int skillIndex);

	void PlayUltSkill(int skillIndex, bool Unlimited = false);

	void Resume();

	void Teleport();
}
