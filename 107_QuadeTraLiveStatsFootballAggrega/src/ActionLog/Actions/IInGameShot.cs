// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    /// <summary>
    /// An attempt on goal during play: a shot, a goal or a penalty.
    /// </summary>
    public interface IInGameShot : IAction, ICanBeSaved
    {
        TeamId TeamId { get; }

        TeamPlayer Shooter { get; }

        bool IsShotFromPenaltyAction { get; }

        Location ShotTakenFrom { get; }

        bool ResultsInGoal { get; }

        ShotOutcome? Outcome { get; }

        ShotOutcomeZone? OutcomeZone { get; }

        Location LocationWithinOutcomeZone { get; }
    }
}
