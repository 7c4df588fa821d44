/*
 * Base for per-phase state machines that track a phase from Setup towards Started and can step
 * back. Subclasses define which transitions CanAdvanceTo permits and the states to fall back to
 * when a start or kick-off preparation is undone. CreateForPhase picks the subclass from the
 * phase.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;

namespace QuadeTra.LiveStats.Football.Domain.State.PhaseStateFlows;

public abstract class PhaseStateFlow
{
    public abstract DateTime? EndedTime { get; set; }
    public abstract DateTime? EndedActualTimeUtc { get; set; }
    public Phase Phase { get; }
    public PhaseStartState State { get; private set; }

    protected abstract PhaseStartState PhaseStateBeforeStart { get; }
    protected abstract PhaseStartState PhaseStateBeforePreparedForKickOff { get; }

    protected PhaseStateFlow(Phase phase)
    {
        Phase = phase;
        State = PhaseStartState.Setup;
    }

    /// <summary>
    /// Sets the state without consulting CanAdvanceTo, so any state is accepted.
    /// </summary>
    public void AdvanceTo(PhaseStartState advanceTo)
    {
        State = advanceTo;
    }

    public void MoveBackFromStartedState()
    {
        if (State != PhaseStartState.Started)
        {
            throw new InvalidOperationException($"Can only move for back from started state. But state was {State}.");
        }

        State = PhaseStateBeforeStart;
    }

    /// <summary>
    /// True when the subclass would allow a transition to its fallback state.
    /// </summary>
    public bool CanUndoPreparationForKickOff()
    {
        return CanAdvanceTo(PhaseStateBeforePreparedForKickOff);
    }

    public static PhaseStateFlow CreateForPhase(Phase phase)
    {
        if (phase.Type == PhaseType.Shootout)
        {
            return new EmptyPhaseStateFlow(phase);
        }

        if (phase.Number == 1)
        {
            // Phase number 1 of a non-shootout type lands here; numbers 2 and higher fall through
            // to the regular flow.
            return new NewTeamKickOffPhaseStateFlow(phase);
        }

        return new RegularPhaseStateFlow(phase);
    }

    public abstract bool CanAdvanceTo(PhaseStartState advanceTo);

    public void UnprepareForKickOff()
    {
        AdvanceTo(PhaseStateBeforePreparedForKickOff);
    }

}
