/*
 * Reports a fixture publisher's last published and last registered message sequence numbers.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models.Arguments;

public sealed class PublisherProgressEventArgs : FixtureEventArgs
{
    public required int LastPublishedMessageSequenceNo { get; init; }

    public required int LastRegisteredMessageSequenceNo { get; init; }
}
