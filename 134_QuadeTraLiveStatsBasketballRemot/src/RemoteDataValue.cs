/*
 * Keeps per-fixture state for remote data: ejection events keyed by a long ID and a counter that
 * issues increasing sequence numbers under a lock.
 */
using QuadeTra.LiveStats.Aggregation;
using MatchState.Platform.Ingestion.Contracts.Basketball.Ejections;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher;

public sealed class RemoteDataValue : AggregatedValueBase
{
    private readonly object _lockObject = new();
    private int _sequenceNo;

    public IDictionary<long, EjectionEvent> Ejections { get; } = new Dictionary<long, EjectionEvent>();

    public RemoteDataValue(string fixtureId)
    {
        FixtureId = fixtureId;
    }

    public int GetNextSequenceNo()
    {
        lock (_lockObject)
        {
            // Pre-increment makes the first number issued 1.
            return ++_sequenceNo;
        }
    }
}
