/*
 * A medical-assistance entry for one player's recovery interruption. It tracks the player, whether
 * that player is confirmed, and an optional outcome and reason.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public sealed class RecoveryInterruptionAction : MedicalAssistanceAction
{
    public TeamPlayer Player { get; set; }
    public bool IsPlayerConfirmed { get; set; }
    /// <summary>
    /// Outcome and Reason stay null until they are set.
    /// </summary>
    public RecoveryInterruptionOutcome? Outcome { get; set; }
    public RecoveryInterruptionReason? Reason { get; set; }

    /// <summary>
    /// teamId is nullable and is passed straight to the base constructor.
    /// </summary>
    public RecoveryInterruptionAction(Guid id, DateTime time, int gamesetNumber, TeamId? teamId)
        : base(id, time, gamesetNumber, teamId)
    {
        // Set here so every instance reports RecoveryInterruption whatever the base default
        // is.
        this.MedicalAssistanceType = Domain.Shared.GameActions.MedicalAssistance.MedicalAssistanceType.RecoveryInterruption;
    }
}
