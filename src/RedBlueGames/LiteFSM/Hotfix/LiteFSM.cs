/*
 * A small finite state machine in which each State bundles optional enter, exit, update and check
 * callbacks under an integer ID. StateMachine stores the states by ID. Each Update runs the
 * current state's update and then its check, which names the next ID. A different ID leads to
 * ChangeState, which exits the old state, enters the new one with the check's parameters and then
 * raises OnStateChange with the old and new IDs.
 */
using System;
using System.Collections.Generic;

namespace RedBlueGames.LiteFSM.Hotfix
{
	public class State : IState
	{
		public delegate void EnterMethod(params object[] param);
		public delegate void ExitMethod();
		public delegate void UpdateMethod(float deltaTime);
		public delegate int CheckMethod(float deltaTime, out object[] param);

		private EnterMethod enter;
		private ExitMethod exit;
		private CheckMethod check;
		private UpdateMethod update;

		public int ID { get; private set; }

		public State(int ID, EnterMethod enter, ExitMethod exit, CheckMethod check, UpdateMethod update)
		{
			this.ID = ID;
			this.enter = enter;
			this.exit = exit;
			this.check = check;
			this.update = update;
		}
		public void Enter(params object[] param)
		{
			if (enter != null)
			{
				enter(param);
			}
		}

		public void Exit()
		{
			if (exit != null)
			{
				exit();
			}
		}

        public void Update(float deltaTime)
		{
			if (update != null)
			{
				update(deltaTime);
			}
		}
		public int Check(float deltaTime, out object[] param)
		{
			if (check != null)
			{
				return check(deltaTime, out param);
			}

			// Without a check method this returns this state's own ID, so StateMachine.Update
			// stays in this state.
			param = null;

			return ID;
		}
	}

	public class StateMachine : IStateMachine
	{
		// A set of the states available to the state machine.
		private System.Collections.Generic.Dictionary<int, IState> states;

		private int currentStateID = 0;

        private System.Action<int, int> onStateChange;

        private IState CurrentState
		{
			get
			{
				return this.states[this.currentStateID];
			}
		}

		public int CurrentStateId { get { return currentStateID; } }

		public Action<int, int> OnStateChange
		{
			get
			{
				return onStateChange;
			}

			set
			{
				onStateChange = value;
			}
		}

		public StateMachine(IState[] states, int initialStateID)
		{
			this.Initialize(states, initialStateID);
		}

		public void ChangeState(int desiredStateID, params object[] param)
		{
			// Asking for the current ID does nothing: there is no Exit, no Enter and no
			// OnStateChange call, so a state cannot re-enter itself this way.
			if (desiredStateID == this.currentStateID)
			{
				return;
			}

			var oldStateID = currentStateID;

			// desiredStateID must be registered. The lookup for the new state only happens after
			// the old state has exited and currentStateID has changed, so an unknown ID throws
			// KeyNotFoundException at that point.
			CurrentState.Exit();
			currentStateID = desiredStateID;
			CurrentState.Enter(param);

			if(onStateChange != null)
			{
				onStateChange(oldStateID, desiredStateID);
			}
		}

		public void Update(float deltaTime)
		{
			this.CurrentState.Update(deltaTime);

			object[] Param = null;
			// Check runs after the state's update in the same tick, so it sees that update's
			// effects. Its out parameters are passed on to the next state's Enter.
			int nextStateId = CurrentState.Check(deltaTime, out Param);

			if (nextStateId != this.currentStateID)
			{
				this.ChangeState(nextStateId, Param);
			}
		}

		private void Initialize(IState[] states, int initialStateID)
		{
			this.states = new System.Collections.Generic.Dictionary<int, IState>();
			foreach (IState state in states)
			{
				// Dictionary.Add throws ArgumentException on a duplicate ID, so every state needs
				// a distinct ID.
				this.states.Add(state.ID, state);
			}

			this.currentStateID = initialStateID;
			// The initial state is entered with an empty parameter array, and OnStateChange is not
			// raised for it.
			this.CurrentState.Enter();
		}
	}

}
