/*
 * Gives the same domain objects as the other backwards resolver, through the same
 * GameSetupV1Translator calls, but builds each Id with different lambdas. The team Id always
 * copies its StatsEngineId into both LiveStatsId and StatsEngineId. For every person (member,
 * official or player), LiveStatsId is always the person's Id, and the IsStatsEnginePerson flag
 * decides whether StatsEngineId is filled. The methods keep no state and can be called in any
 * order.
 */
using System.Collections.Generic;
using System.Linq;

using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers
{
    /// <summary>
    /// Fills LiveStatsId and StatsEngineId, never QuadeTraId; person StatsEngineIds are set only for
    /// stats-engine people.
    /// </summary>
    public sealed class EventV1BackwardsResolver : IEventBackwardsResolver
    {
        /// <summary>
        /// A member with IsStatsEnginePerson false gets LiveStatsId equal to its Id and
        /// StatsEngineId null. A member with the flag true gets its Id in both fields.
        /// </summary>
        public TeamDetails ResolveTeamOneDetails(TeamDetailsUpdatedEvent @event)
            => GameSetupV1Translator.ExtractTeamDetails(@event.TeamOneDetails,
                details => new Id { LiveStatsId = details.StatsEngineId, StatsEngineId = details.StatsEngineId },
                member => new Id
                {
                    LiveStatsId = member.Id,
                    StatsEngineId = member.IsStatsEnginePerson ? member.Id : null,
                });

        /// <summary>
        /// Mirrors the team-one method for TeamTwoDetails, so keep the two lambdas identical when
        /// changing either.
        /// </summary>
        public TeamDetails ResolveTeamTwoDetails(TeamDetailsUpdatedEvent @event)
            => GameSetupV1Translator.ExtractTeamDetails(@event.TeamTwoDetails,
                details => new Id { LiveStatsId = details.StatsEngineId, StatsEngineId = details.StatsEngineId },
                member => new Id
                {
                    LiveStatsId = member.Id,
                    StatsEngineId = member.IsStatsEnginePerson ? member.Id : null,
                });

        /// <summary>
        /// Officials follow the same flag rule as team members, and ToList keeps the event's order.
        /// </summary>
        public List<Official> ResolveOfficials(OfficialsUpdatedEvent @event)
            => @event.Officials
                .Select(x =>
                    GameSetupV1Translator.ExtractOfficial(x, official => new Id
                    {
                        LiveStatsId = official.Id,
                        StatsEngineId = official.IsStatsEnginePerson ? official.Id : null,
                    }))
                .ToList();
            
        /// <summary>
        /// Each player's StatsEngineId depends on that player's own flag, so a roster can mix
        /// filled and null StatsEngineIds.
        /// </summary>
        public Player[] ResolveTeamOnePlayers(TeamPlayersUpdatedEvent @event)
            => @event.TeamOnePlayers
                .Select(x =>
                    GameSetupV1Translator.ExtractPlayer(x, player => new Id
                    {
                        LiveStatsId = player.Id,
                        StatsEngineId = player.IsStatsEnginePerson ? player.Id : null,
                    }))
                .ToArray();

        /// <summary>
        /// Same as the team-one player method but reads TeamTwoPlayers.
        /// </summary>
        public Player[] ResolveTeamTwoPlayers(TeamPlayersUpdatedEvent @event)
            => @event.TeamTwoPlayers
                .Select(x =>
                    GameSetupV1Translator.ExtractPlayer(x, player => new Id
                    {
                        LiveStatsId = player.Id,
                        StatsEngineId = player.IsStatsEnginePerson ? player.Id : null,
                    }))
                .ToArray();
    }
}
