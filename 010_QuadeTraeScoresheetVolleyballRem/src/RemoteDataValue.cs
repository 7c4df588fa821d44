/*
 * Per-fixture read model for remote publishing that only carries FixtureId.
 */
using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher;

public sealed class RemoteDataValue : AggregatedValueBase
{
    public RemoteDataValue(string fixtureId)
    {
        FixtureId = fixtureId;
    }
}
