/*
 * Pairs a sequenced event with an untyped payload, every member set at creation, beside an
 * interface exposing a settable sequence number.
 */
namespace QuadeTra.LiveStats.RemoteData.Contracts;

public sealed class UnifiedEvent
{
    public required string FixtureId { get; init; }
    public required int SequenceNumber { get; init; }
    public required string CorrelationId { get; init; }
    public required object Value { get; init; }
}

public interface IMessage
{
    int SequenceNo { get; set; }
}
