/*
 * Marks the start of a set, with an optional game start time and the set start time.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public class StartGamesetAction : GameAction
{
    public override ActionType Type => ActionType.StartGameset;
    public DateTime? GameStartTime { get; set; }
    public DateTime GamesetStartTime { get; set; }
    /// <summary>
    /// Finished once a real start time is set; passing DateTime.MinValue to the constructor leaves
    /// it unfinished.
    /// </summary>
    public override bool IsWorkflowFinished => this.GamesetStartTime != DateTime.MinValue;
    
    public StartGamesetAction(Guid id, DateTime time, int gamesetNumber, DateTime gamesetStartTime) : base(id, time, gamesetNumber)
    {
        GamesetStartTime = gamesetStartTime;
    }
}
