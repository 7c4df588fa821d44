/*
 * State flow for phase number 1 of every non-shootout type, as chosen by
 * PhaseStateFlow.CreateForPhase.
 */
using System;

namespace QuadeTra.LiveStats.Football.Domain.State.PhaseStateFlows;

public partial class NewTeamKickOffPhaseStateFlow : PhaseStateFlow
{
    public override DateTime? EndedTime { get; set; }

    public override DateTime? EndedActualTimeUtc { get; set; }

    public NewTeamKickOffPhaseStateFlow(Phase phase) : base(phase)
    {
    }

    protected override PhaseStartState PhaseStateBeforeStart => PhaseStartState.PreparedForSecondHalfKickOff;

    /// <summary>
    /// Undoing kick-off preparation returns to KickOffTeamSelected.
    /// </summary>
    protected override PhaseStartState PhaseStateBeforePreparedForKickOff => PhaseStartState.KickOffTeamSelected;
}
