using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

/// <summary>
/// Carries both teams' player arrays plus IsDomainUpdate, a flag the raiser sets. The arrays are
/// kept by reference, and all three properties stay settable after construction.
/// </summary>
public class TeamPlayersUpdatedEventArgs : BaseEventArgs
{
    public Player[] TeamOnePlayers { get; set; }
    public Player[] TeamTwoPlayers { get; set; }
    public bool IsDomainUpdate { get; set; }

    public TeamPlayersUpdatedEventArgs(BaseEventArgs baseEventArgs, Player[] teamOnePlayers, Player[] teamTwoPlayers, bool isDomainUpdate)
        : base(baseEventArgs)
    {
        TeamOnePlayers = teamOnePlayers;
        TeamTwoPlayers = teamTwoPlayers;
        IsDomainUpdate = isDomainUpdate;
    }
}
