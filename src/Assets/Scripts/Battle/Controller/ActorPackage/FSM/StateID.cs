/*
 * Lists the states of a battle actor's state machine; values run implicitly from 0 in declaration
 * order, so reordering changes them.
 */
namespace Assets.Scripts.Battle.Controller.ActorPackage.FSM
{
	public enum StateID
	{
		IdleState,
		IdleNoDoState,
		RunState,
		RollState,
		AttackState,
		HurtState,
		DownState,
		StandUpState,
		FeverState,
		PauseState,
		UseSkillState,
		UltState,
		ChangeInState,
		ChangeOutState,
		TeamIdleState,
		DeadState,
		AnyState
	}
}
