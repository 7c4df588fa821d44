/*
 * State flow for non-shootout phases numbered 2 or higher.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Football.Domain.State.PhaseStateFlows;

public class RegularPhaseStateFlow : PhaseStateFlow
{
    public override DateTime? EndedTime { get; set; }

    public override DateTime? EndedActualTimeUtc { get; set; }

    public RegularPhaseStateFlow(Phase phase) : base(phase)
    {
    }

    /// <summary>
    /// Moving back from Started lands on PreparedForSecondHalfKickOff, the only state from which
    /// Started can be reached.
    /// </summary>
    protected override PhaseStartState PhaseStateBeforeStart => PhaseStartState.PreparedForSecondHalfKickOff;

    protected override PhaseStartState PhaseStateBeforePreparedForKickOff => PhaseStartState.PreparedForFirstHalfKickOff;

    public override bool CanAdvanceTo(PhaseStartState advanceTo)
    {
        // The forward path is Setup, PreparedForTakingPenalties, PreparedForFirstHalfKickOff,
        // PreparedForSecondHalfKickOff, Started. The first-half state can also be re-entered from
        // the second-half state, which is what CanUndoPreparationForKickOff checks.
        return advanceTo switch
        {
            PhaseStartState.PreparedForTakingPenalties => State.In(PhaseStartState.Setup),
            PhaseStartState.PreparedForFirstHalfKickOff => State.In(PhaseStartState.PreparedForTakingPenalties,
                PhaseStartState.PreparedForSecondHalfKickOff),
            PhaseStartState.PreparedForSecondHalfKickOff => State.In(PhaseStartState.PreparedForFirstHalfKickOff),
            PhaseStartState.Started => State.In(PhaseStartState.PreparedForSecondHalfKickOff),
            _ => false,
        };
    }
}
