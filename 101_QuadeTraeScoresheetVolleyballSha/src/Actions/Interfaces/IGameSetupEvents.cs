/*
 * Events for pre-match setup: confirmation, game details, ruleset, team details, player lists and
 * officials. Each has a raise method taking the triggering event and rebootstrapping flag. The
 * game details, team details and player raises also carry the new data; the other three carry
 * none.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IGameSetupEvents
{
    event EventHandler<SetupConfirmedEventArgs> SetupConfirmed;
    event EventHandler<GameDetailsUpdatedEventArgs> GameDetailsUpdated;
    event EventHandler<RulesetUpdatedEventArgs> RulesetUpdated;
    event EventHandler<TeamDetailsUpdatedEventArgs> TeamDetailsUpdated;
    event EventHandler<TeamPlayersUpdatedEventArgs> TeamPlayersUpdated;
    event EventHandler<OfficialsUpdatedEventArgs> OfficialsUpdated;

    void RaiseSetupConfirmed(VolleyballEvent @event, bool isRebootstrapping);
    void RaiseGameDetailsUpdated(VolleyballEvent @event, bool isRebootstrapping, GameDetails gameDetails);
    void RaiseRulesetUpdated(VolleyballEvent @event, bool isRebootstrapping);
    /// <summary>
    /// Team details and players are always passed for both teams together; isDomainUpdate defaults
    /// to false.
    /// </summary>
    void RaiseTeamDetailsUpdated(VolleyballEvent @event, bool isRebootstrapping, TeamDetails teamOneDetails, TeamDetails teamTwoDetails, bool isDomainUpdate = false);
    void RaiseTeamPlayersUpdated(VolleyballEvent @event, bool isRebootstrapping, Player[] teamOnePlayers, Player[] teamTwoPlayers, bool isDomainUpdate = false);
    void RaiseOfficialsUpdated(VolleyballEvent @event, bool isRebootstrapping);
}
