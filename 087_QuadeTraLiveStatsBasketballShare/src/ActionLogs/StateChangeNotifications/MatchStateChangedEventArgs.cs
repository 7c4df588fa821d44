/*
 * Pairs a fixture id with its match state DTO; neither settable property is checked.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.StateChangeNotifications;

public class MatchStateChangedEventArgs
{
    public string FixtureId { get; set; }
    public QuadeTra.LiveStats.Basketball.DataContracts.MatchStateDto MatchState { get; set; }
}
