/*
 * Turns game-setup events into domain team details, officials and players by handing each entry to
 * GameSetupV1Translator along with a lambda that builds its Id. The methods keep no state and
 * share nothing, so they can be called in any order. Only the team-level Id reads StatsEngineId;
 * people take theirs from their own Id.
 */
using System.Collections.Generic;
using System.Linq;

using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers
{
    /// <summary>
    /// Fills both LiveStatsId and QuadeTraId with the same source value, for teams, team members,
    /// officials and players alike.
    /// </summary>
    public sealed class EventBackwardsResolver : IEventBackwardsResolver
    {
        /// <summary>
        /// The first lambda builds the team's Id from the details' StatsEngineId, and the second
        /// builds each member's Id from member.Id.
        /// </summary>
        public TeamDetails ResolveTeamOneDetails(TeamDetailsUpdatedEvent @event)
            => GameSetupV1Translator.ExtractTeamDetails(@event.TeamOneDetails, details => new Id { LiveStatsId = details.StatsEngineId, QuadeTraId = details.StatsEngineId }, member => new Id { LiveStatsId = member.Id, QuadeTraId = member.Id });

        /// <summary>
        /// Same mapping as the team-one method but for TeamTwoDetails, so a change to one should be
        /// made to both.
        /// </summary>
        public TeamDetails ResolveTeamTwoDetails(TeamDetailsUpdatedEvent @event)
            => GameSetupV1Translator.ExtractTeamDetails(@event.TeamTwoDetails, details => new Id { LiveStatsId = details.StatsEngineId, QuadeTraId = details.StatsEngineId }, member => new Id { LiveStatsId = member.Id, QuadeTraId = member.Id });

        /// <summary>
        /// Gives one Official per event entry, in event order, and ToList runs the translation
        /// right away.
        /// </summary>
        public List<Official> ResolveOfficials(OfficialsUpdatedEvent @event)
            => @event.Officials
                .Select(x =>
                    GameSetupV1Translator.ExtractOfficial(x, official => new Id { LiveStatsId = official.Id, QuadeTraId = official.Id }))
                .ToList();
            
        /// <summary>
        /// Players keep the event's order, and ToArray makes the result eager, so later changes to
        /// the event do not affect it.
        /// </summary>
        public Player[] ResolveTeamOnePlayers(TeamPlayersUpdatedEvent @event)
            => @event.TeamOnePlayers
                .Select(x =>
                    GameSetupV1Translator.ExtractPlayer(x, player => new Id { LiveStatsId = player.Id, QuadeTraId = player.Id }))
                .ToArray();

        /// <summary>
        /// Same as the team-one player method but reads TeamTwoPlayers.
        /// </summary>
        public Player[] ResolveTeamTwoPlayers(TeamPlayersUpdatedEvent @event)
            => @event.TeamTwoPlayers
                .Select(x =>
                    GameSetupV1Translator.ExtractPlayer(x, player => new Id { LiveStatsId = player.Id, QuadeTraId = player.Id }))
                .ToArray();
    }
}
