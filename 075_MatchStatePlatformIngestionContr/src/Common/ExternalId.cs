/*
 * An Id paired with its type as two strings; other types here use string dictionaries for external
 * ids.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Common;

public sealed class ExternalId
{
    public string Id { get; set; } = null!;
    public string Type { get; set; } = null!;
}
