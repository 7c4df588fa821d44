/*
 * Required fixture id, sequence number and untyped payload, plus optional properties and async
 * delegates that produce data and key bytes.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models;

/// <summary>
/// Standardized version of a data platform message.
/// </summary>
public sealed record StandardizedMessage
{
    public required string FixtureId { get; init; }
    public required int SequenceNo { get; init; }
    public required object Data { get; init; }
    public IReadOnlyDictionary<string, string>? Properties { get; init; }
    public Func<Task<byte[]>>? SerializeData { get; init; }
    public Func<Task<byte[]>>? SerializeKey { get; init; }
}
