/*
 * State flow for the penalty shootout, which has no kick-off preparation: Setup advances to
 * PreparedForTakingPenalties and then to Started, and no other transitions are allowed.
 */
using System;

namespace QuadeTra.LiveStats.Football.Domain.State.PhaseStateFlows;

public class EmptyPhaseStateFlow : PhaseStateFlow
{
    public override DateTime? EndedTime { get; set; }

    public override DateTime? EndedActualTimeUtc { get; set; }

    protected override PhaseStartState PhaseStateBeforeStart => PhaseStartState.PreparedForTakingPenalties;

    /// <summary>
    /// Returns the current state, so UnprepareForKickOff leaves the state unchanged.
    /// </summary>
    protected override PhaseStartState PhaseStateBeforePreparedForKickOff => State;

    public EmptyPhaseStateFlow(Phase phase) : base(phase)
    {
    }

    public override bool CanAdvanceTo(PhaseStartState advanceTo)
    {
        return advanceTo switch
        {
            PhaseStartState.PreparedForTakingPenalties => State == PhaseStartState.Setup,
            PhaseStartState.Started => State == PhaseStartState.PreparedForTakingPenalties,
            _ => false,
        };
    }
}
