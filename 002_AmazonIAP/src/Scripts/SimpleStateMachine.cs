/*
 * Runs callbacks for states identified by integers. The first Update with no current state enters
 * the first registered state, and later Updates run the current state's update callback. SetState
 * ends the old state with the new id, then starts the new one with the old id, or -1 if there was
 * none.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A very simple state machine, feed this the states you want and call its Update() method
/// Dont feed the state a message from its own start or end methods or you'll end up in an endless loop!
/// </summary>
public class SimpleStateMachine {

    public delegate void StateMachineMethod();
    public delegate void StateMachineStartEndMethod(int state);

    private State currentState;
    private List<State> allStates = new List<State>();

    /// <summary>
    /// Ids are not checked for duplicates; Find returns the first registered state with a given id.
    /// </summary>
    public void RegisterState(StateMachineStartEndMethod onStart, StateMachineStartEndMethod onEnd, StateMachineMethod update, int stateId) {
        State newState = new State(onStart, onEnd, update, stateId);
        allStates.Add(newState);
    }

    public void Update() {
        if (currentState != null) {
            currentState.Update();
        } else {
            if (allStates.Count > 0) {
                // Entering the first state takes the whole call, so its update callback first runs
                // on the next Update.
                SetState(allStates[0].GetStateId());
            }
        }
    }

    public State Find(int stateId) {
        foreach (State s in allStates) {
            if (s.GetStateId() == stateId) {
                return s;
            }
        }

        return null;
    }

    /// <summary>
    /// An unknown id returns false and keeps the current state; passing the current id ends and
    /// restarts that state.
    /// </summary>
    public bool SetState(int stateId) {
        State newState = Find(stateId);

        if (newState != null) {
            if (currentState != null) {
                // currentState still points at the old state here, so GetStateId in onEnd returns
                // the old id and in onStart the new one.
                currentState.OnEnd(stateId);
            }

            int previousStateId = currentState != null ? currentState.GetStateId() : -1;
            currentState = newState;
            currentState.OnStart(previousStateId);

            return true;
        }

        return false;
    }

    public int GetStateId() {
        if (currentState != null) {
            return currentState.GetStateId();
        }

        return -1;
    }

    public class State {

        private StateMachineStartEndMethod onStart;
        private StateMachineStartEndMethod onEnd;
        private StateMachineMethod update;
        private int stateId;

        public State(StateMachineStartEndMethod onStart, StateMachineStartEndMethod onEnd, StateMachineMethod update, int stateId) {
            this.onStart = onStart;
            this.onEnd = onEnd;
            this.update = update;
            this.stateId = stateId;
        }

        public void Update() {
            if (update != null) {
                update();
            }
        }

        public void OnEnd(int nextState) {
            if (onEnd != null) {
                onEnd(nextState);
            }
        }

        public void OnStart(int previousState) {
            if (onStart != null) {
                onStart(previousState);
            }
        }

        public int GetStateId() {
            return stateId;
        }
    }

}
