/*
 * Marks game-proceed events; implementers expose the fixture, UTC time, sequence number and
 * metadata, which the challenge events take from their base.
 */
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions;

public interface IGameProceedEvent
{
    public string FixtureId { get; set; }
    public DateTime UtcEventTime { get; set; }
    public int SequenceNo { get; set; }
    public EventMetadata Metadata { get; set; }
}
