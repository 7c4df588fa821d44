namespace QuadeTra.LiveStats.Football.Domain.Actions.Goals;

/// <summary>
/// Whether a goal's assist has been recorded: not yet (NonApplicable), by a player, or as none.
/// </summary>
internal enum GoalAssist
{
    NonApplicable,
    Assisted,
    Unassisted
}
