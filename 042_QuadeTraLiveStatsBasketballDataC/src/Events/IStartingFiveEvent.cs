/*
 * Contract for events that carry a fixture id and each team's starting five as arrays of long ids.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

public interface IStartingFiveEvent
{
    string FixtureId { get; set; }

    long[] Team1StartingFive { get; set; }

    long[] Team2StartingFive { get; set; }
}
