/*
 * Common base for every event attribute type, and the constraint on BasketballEvent's generic
 * parameter.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Common;

public abstract class AttributesBase
{
    public bool IsCompleted { get; set; }
}
