using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Football.Domain.State.PhaseStateFlows;

public partial class NewTeamKickOffPhaseStateFlow
{
    /// <summary>
    /// A phase with a new kick-off team walks every step: players on the pitch, kick-off team,
    /// attack direction, prepared, started. Un-preparing goes back to the kick-off team step.
    /// </summary>
    public override bool CanAdvanceTo(PhaseStartState advanceTo)
    {
        return advanceTo switch
        {
            PhaseStartState.PreparedForTakingPenalties => State.In(PhaseStartState.Setup),
            PhaseStartState.KickOffTeamSelected => State.In(PhaseStartState.PreparedForTakingPenalties,
                PhaseStartState.PreparedForSecondHalfKickOff),
            PhaseStartState.PreparedForFirstHalfKickOff => State.In(PhaseStartState.KickOffTeamSelected),
            PhaseStartState.PreparedForSecondHalfKickOff => State.In(PhaseStartState.PreparedForFirstHalfKickOff),
            PhaseStartState.Started => State.In(PhaseStartState.PreparedForSecondHalfKickOff),
            _ => false,
        };
    }
}
