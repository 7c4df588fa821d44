/*
 * Holds the event metadata of a match finish, which completion later updates.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.MatchState;

public sealed class MatchStateActionModel
{
    public Metadata Metadata { get; set; }
    public MatchStateActionModel(Metadata metadata)
    {
        Metadata = metadata;
    }
}
