/*
 * Publisher start event carrying the last published sequence number, which may be null.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models.Arguments;

public sealed class PublisherStartEventArgs : FixtureEventArgs
{
    public required int? LastPublishedMessageSequenceNo { get; init; }
}
