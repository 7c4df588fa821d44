/*
 * Reads a local game's stored setup and returns it as a V2 GameSetup. Data already marked "v2" is
 * deserialized directly. Anything else is read as V1 and converted section by section through
 * SetupDataV1Translator. The translator is handed lambdas that build each V2.Id from the matching
 * V1 record's own id fields. Both paths deserialize with the same
 * GameSetupSerializerSettings.Read.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using GameSetup = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2.GameSetup;
using V1 = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;
using V2 = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Providers;

/// <summary>
/// Variant of SetupDataProvider whose Get also accepts setups stored in the older V1 layout, so
/// callers receive V2 objects either way.
/// </summary>
public sealed class SetupDataV1Provider : SetupDataProvider
{
    /// <summary>
    /// The repository is only passed on to the base class; nothing in this class uses it directly.
    /// </summary>
    public SetupDataV1Provider(ILocalGameRepository localGameRepository) : base(localGameRepository)
    {
    }

    /// <summary>
    /// A null localGame or missing setup data yields null. For V1 data, a null Officials, Standings
    /// or ScheduledMatches list becomes an empty array rather than null. Setup and MatchInformation
    /// are passed to the translator as they are, even when null.
    /// </summary>
    public override GameSetup Get(LocalGame localGame)
    {
        // The comparison is exact and case-sensitive, so a null game, a null version or a value
        // like "V2" falls through to the V1 path below.
        if (localGame?.SetupDataVersion == "v2")
            return localGame.GetSetupData<GameSetup>(GameSetupSerializerSettings.Read);

        // Runs for every version other than "v2", including a missing one, so unversioned data is
        // treated as V1.
        var v1GameSetup = localGame?.GetSetupData<V1.GameSetup>(GameSetupSerializerSettings.Read);

        // Stops before building the V2 object so that absent setup data stays null instead of
        // becoming an empty setup.
        if (v1GameSetup is null)
            return null;

        // Every identifier built in this conversion leaves QuadeTraId null and carries only the old
        // local ids in StatsEngineId and StatsEngineExternalId.
        return new GameSetup
        {
            Setup = SetupDataV1Translator.ExtractSetup(v1GameSetup.Setup),

            Officials = v1GameSetup.Officials?.Select(x => SetupDataV1Translator.ExtractOfficial(x, official => new V2.Id
            {
                QuadeTraId = null,
                StatsEngineId = official.PersonId,
                StatsEngineExternalId = official.ExternalId
            })).ToArray() ?? [],

            Standings = v1GameSetup.Standings?.Select(x => SetupDataV1Translator.ExtractStanding(x, standing => new V2.Id
            {
                QuadeTraId = null,
                StatsEngineId = standing.CompetitorId,
                StatsEngineExternalId = null // There is no external id in standings
            })).ToArray() ?? [],

            ScheduledMatches = v1GameSetup.ScheduledMatches?.Select(x => SetupDataV1Translator.ExtractScheduledMatch(x,
                scheduledMatch => new V2.Id
                {
                    QuadeTraId = null,
                    StatsEngineId = scheduledMatch.MatchId,
                    StatsEngineExternalId = null // There is no external id in scheduled matches
                },
                scheduledMatch => new V2.Id
                {
                    QuadeTraId = null,
                    StatsEngineId = scheduledMatch.VenueId,
                    StatsEngineExternalId = null // There is no external id in scheduled matches
                },
                scheduledMatchCompetitor => new V2.Id
                {
                    QuadeTraId = null,
                    StatsEngineId = scheduledMatchCompetitor.TeamId,
                    StatsEngineExternalId = null // There is no external id in scheduled match competitors
                })).ToArray() ?? [],

            MatchInformation = SetupDataV1Translator.ExtractMatchInformation(v1GameSetup.MatchInformation,
                match => new V2.Id { QuadeTraId = null, StatsEngineId = match.MatchId, StatsEngineExternalId = match.ExternalId },
                league => new V2.Id { QuadeTraId = null, StatsEngineId = league.LeagueId, StatsEngineExternalId = league.ExternalId },
                competition => new V2.Id { QuadeTraId = null, StatsEngineId = competition.CompetitionId, StatsEngineExternalId = competition.ExternalId },
                venue => new V2.Id { QuadeTraId = null, StatsEngineId = venue.VenueId, StatsEngineExternalId = venue.ExternalId },
                team => new V2.Id { QuadeTraId = null, StatsEngineId = team.Details?.TeamId, StatsEngineExternalId = team.Details?.ExternalId },
                player => new V2.Id { QuadeTraId = null, StatsEngineId = player.PersonId, StatsEngineExternalId = player.ExternalId },
                staffMember => new V2.Id { QuadeTraId = null, StatsEngineId = staffMember.PersonId, StatsEngineExternalId = staffMember.ExternalId })
        };
    }
}
