using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

/// <summary>
/// Carries both teams' details plus IsDomainUpdate, a flag whose value the raiser chooses. All
/// three properties stay settable after construction, unlike the read-only counts in other args.
/// </summary>
public class TeamDetailsUpdatedEventArgs : BaseEventArgs
{
    public TeamDetails TeamOneDetails { get; set; }
    public TeamDetails TeamTwoDetails { get; set; }
    public bool IsDomainUpdate { get; set; }

    public TeamDetailsUpdatedEventArgs(BaseEventArgs baseEventArgs, TeamDetails teamOneDetails, TeamDetails teamTwoDetails, bool isDomainUpdate)
        : base(baseEventArgs)
    {
        TeamOneDetails = teamOneDetails;
        TeamTwoDetails = teamTwoDetails;
        IsDomainUpdate = isDomainUpdate;
    }
}
