// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    /// <summary>
    /// A start or end of a phase or of the game, kept apart from the play-by-play.
    /// </summary>
    public interface IPhaseAction : IAction
    {
        DateTime ActualTimeUtc { get; }
    }
}
