/*
 * Converts V1 game setup events into their V2 forms. Each method builds an Id from the V1 ids
 * through a lambda and hands it to the GameSetupV1Translator extension methods. Each method also
 * copies Metadata, AggregateId, SequenceNo and UtcEventTime from the source event, so the V2 event
 * keeps the source's envelope data. QuadeTraId is set to null in every Id built here.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Resolvers
{
    public sealed class EventV1BackwardsResolver : IEventBackwardsResolver
    {
        /// <summary>
        /// GameDetails is dereferenced without a null check, so it must be present.
        /// </summary>
        public GeneralGameDetailsUpdatedEventDtoV2 ResolveGameDetails(GeneralGameDetailsUpdatedEventDto @event) => 
            new GeneralGameDetailsUpdatedEventDtoV2(@event.FixtureId, @event.GameDetails.ExtractGameDetails(details =>
            {
                // A numeric MatchId such as "12345" gives LiveStatsId 12345 and StatsEngineId
                // 12345. A null or non-numeric value gives LiveStatsId 0 and StatsEngineId null.
                // ExternalId passes through unchanged.
                var convertedToLong = long.TryParse(details.MatchId, out var idConvertedToLong);
                return new Id
                {
                    LiveStatsId = convertedToLong ? idConvertedToLong : 0, 
                    QuadeTraId = null, 
                    StatsEngineId = convertedToLong ? idConvertedToLong : null,
                    StatsEngineExternalId = details.ExternalId
                };
            }))
        { Metadata = @event.Metadata, AggregateId = @event.AggregateId, SequenceNo = @event.SequenceNo, UtcEventTime = @event.UtcEventTime };

        /// <summary>
        /// A null Officials list yields an empty array rather than null. Each official's Id serves
        /// as both LiveStatsId and the second translator argument, while ExternalId and
        /// DwhExternalId map to the stats engine ids.
        /// </summary>
        public OfficialsUpdatedEventDtoV2 ResolveOfficials(OfficialsUpdatedEventDto @event) =>
            new OfficialsUpdatedEventDtoV2(@event.FixtureId, 
                @event.Officials?.Select(o => o.ExtractOfficial(official => 
                        new Id { LiveStatsId = official.Id, QuadeTraId = null, StatsEngineId = official.ExternalId, StatsEngineExternalId = official.DwhExternalId }, official => official.Id))
                    .ToArray() ?? Array.Empty<OfficialInfoDtoV2>()) 
            { Metadata = @event.Metadata, AggregateId = @event.AggregateId, SequenceNo = @event.SequenceNo, UtcEventTime = @event.UtcEventTime };
        
        /// <summary>
        /// The single DwhTeamId fills both LiveStatsId and StatsEngineId, and no external id is
        /// set.
        /// </summary>
        public TeamGeneralInfoUpdatedEventDtoV2 ResolveTeamDetails(TeamGeneralInfoUpdatedEventDto @event) => 
            new TeamGeneralInfoUpdatedEventDtoV2(@event.FixtureId, @event.TeamId, @event.TeamInfo.ExtractTeamDetails(
                teamInfo => new Id { LiveStatsId = teamInfo.DwhTeamId, QuadeTraId = null, StatsEngineId = teamInfo.DwhTeamId, StatsEngineExternalId = null }))
            { Metadata = @event.Metadata, AggregateId = @event.AggregateId, SequenceNo = @event.SequenceNo, UtcEventTime = @event.UtcEventTime };

        /// <summary>
        /// Players follow the officials pattern, with PlayerId as the second argument, and ShirtSet
        /// passes through unchanged.
        /// </summary>
        public TeamPlayersUpdatedEventDtoV2 ResolveTeamPlayers(TeamPlayersUpdatedEventDto @event) =>
            new TeamPlayersUpdatedEventDtoV2(@event.FixtureId, @event.TeamId, 
                @event.Players?.Select(o => o.ExtractPlayer(p => new Id { LiveStatsId = p.PlayerId, QuadeTraId = null, StatsEngineId = p.ExternalId, StatsEngineExternalId = p.DwhExternalId }, p => p.PlayerId))
                    .ToArray() ?? Array.Empty<PlayerInfoDtoV2>(), @event.ShirtSet) 
            { Metadata = @event.Metadata, AggregateId = @event.AggregateId, SequenceNo = @event.SequenceNo, UtcEventTime = @event.UtcEventTime };

        public TeamMembersUpdatedEventDtoV2 ResolveTeamMembers(TeamMembersUpdatedEventDto @event) =>
            new TeamMembersUpdatedEventDtoV2(@event.FixtureId, @event.TeamId,
                @event.Members?.Select(o => o.ExtractStaff(p =>new Id { LiveStatsId = p.Id, QuadeTraId = null, StatsEngineId = p.ExternalId, StatsEngineExternalId = p.DwhExternalId } , p => p.Id))
                    .ToArray() ?? Array.Empty<TeamMemberInfoDtoV2>())
            { Metadata = @event.Metadata, AggregateId = @event.AggregateId, SequenceNo = @event.SequenceNo, UtcEventTime = @event.UtcEventTime };
    }
}
