/*
 * Immutable record of the last published and last registered message sequence numbers.
 */
namespace QuadeTra.LiveStats.Connection.Models;

public sealed record PublishProgressState
{
    public int LastPublishedMessageSequenceNo { get; init; }
    public int LastRegisteredMessageSequenceNo { get; init; }
}
