using System;
using UnityEngine;

namespace Assets.Scripts.Battle.Controller.ActorPackage.FSM
{
	/// <summary>
	/// An actor's state machine. Notifications move it to a state: "move" and "fingerDown" (a
	/// point) to RunState, "attack" (a target id) to AttackState; the actor acts on its state each
	/// frame.
	/// </summary>
	public class ActorFSM
	{
		readonly Actor actor;

		public StateID CurrentStateID { get; private set; }

		/// <summary>
		/// The state to go back to when a pause ends.
		/// </summary>
		StateID pausedStateID = StateID.IdleState;

		public ActorFSM(Actor actor)
		{
			this.actor = actor;
			CurrentStateID = StateID.IdleState;
		}

		public void PerformTransition(StateID stateID)
		{
			// A dead actor stays dead.
			if (CurrentStateID == StateID.DeadState)
				return;
			if (stateID == StateID.PauseState && CurrentStateID != StateID.PauseState)
				pausedStateID = CurrentStateID;
			CurrentStateID = stateID;
		}

		public void Resume()
		{
			if (CurrentStateID == StateID.PauseState)
				CurrentStateID = pausedStateID;
		}

		public void OnNotification(object sender, EventArgs e)
		{
			object[] model = ((Assets.Scripts.LeagueBattle.Event.NormalEventArgs)e).model;
			if (CurrentStateID == StateID.PauseState || CurrentStateID == StateID.DeadState)
				return;
			switch ((string)model[0])
			{
				case "move":
				case "fingerDown":
					actor.SetMoveTarget((Vector3)model[1]);
					PerformTransition(StateID.RunState);
					break;
				case "attack":
					actor.attackTarget = actor.GetTarget(Convert.ToInt32(model[1]));
					PerformTransition(StateID.AttackState);
					break;
			}
		}
	}
}
