/*
 * A timeout entry with an optional team, a type and subtype, an optional duration and count, and
 * confirm and end times; its workflow finishes exactly when it is confirmed.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Timeout;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public class TimeoutAction : GameAction, IConfirmableGameAction
{
    /// <summary>
    /// Nullable, so a timeout may have no team.
    /// </summary>
    public TeamId? TeamId  { get; set; }
    public TimeoutType TimeoutType { get; set; }
    public TimeoutSubtype TimeoutSubtype { get; set; }
    /// <summary>
    /// An int here, not the TimeSpan of IDurationGameAction, which this class does not implement.
    /// </summary>
    public int? Duration { get; set; }
    public int? Count { get; set; }
    public DateTime? ConfirmTime { get; set; }
    public DateTime? EndTime { get; set; }
    
    public TimeoutAction(Guid id, DateTime time, int gamesetNumber) : base(id, time, gamesetNumber)
    {
        
    }

    public override ActionType Type => ActionType.Timeout;
    public bool IsConfirmed { get; set; }
    public override bool IsWorkflowFinished => this.IsConfirmed;
}
