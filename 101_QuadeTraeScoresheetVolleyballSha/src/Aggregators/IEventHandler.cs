/*
 * Contract for a component that subscribes its handlers when RegisterEvents is called.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;

public interface IEventHandler
{
    void RegisterEvents();
}
