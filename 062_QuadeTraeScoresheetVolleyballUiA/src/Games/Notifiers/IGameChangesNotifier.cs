/*
 * Contract for announcing changes to a game's setup: details, ruleset, teams, players, officials
 * and state.
 */
using System;
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;

public interface IGameChangesNotifier
{
    /// <summary>
    /// NotifyGameOpened alone takes a bare correlation Guid and the whole Game instead of a
    /// NotifierContext.
    /// </summary>
    void NotifyGameOpened(Guid correlationId, Game game);
    
    void NotifyGameDetailsUpdated(NotifierContext context, GameDetails gameDetails);

    void NotifyRulesetUpdated(NotifierContext context, Ruleset ruleset);

    /// <summary>
    /// Both teams are passed together, as are both player arrays in the two player methods.
    /// </summary>
    void NotifyTeamDetailsUpdated(NotifierContext context, Team teamOne, Team teamTwo);

    void NotifyPlayersDetailsUpdated(NotifierContext context, Player[] playersOne, Player[] playersTwo);

    void NotifyOfficialsUpdated(NotifierContext context, List<Official> officials);

    void NotifyGameStateChanged(NotifierContext context, GameState gameState);

    void NotifyPrematchPlayersUpdated(NotifierContext context, Player[] teamOnePlayers, Player[] teamTwoPlayers);
}
