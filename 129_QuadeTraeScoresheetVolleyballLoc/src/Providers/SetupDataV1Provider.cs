/*
 * Extends the setup provider so that games stored with first-version setup data are read back in
 * the V2 shape. Stored V2 data passes through unchanged. Otherwise the game's setup is read as V1,
 * and each section is handed to a translator together with lambdas that build V2 ids from the
 * legacy ids. Lookup by fixture id is inherited, and because it makes a virtual call, it also
 * reaches this override.
 */
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using pre = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers;

public sealed class SetupDataV1Provider : SetupDataProvider
{
    public SetupDataV1Provider(ILocalGameRepository localGameRepository) : base(localGameRepository)
    {
    }

    /// <summary>
    /// Any game whose version is not exactly "v2" is treated as V1, including a game with no
    /// version recorded. A null game or a null V1 read returns null.
    /// </summary>
    public override pre.V2.GameSetup Get(LiveStats.LocalStorage.LocalGames.LocalGame localGame)
    {

        pre.V2.GameSetup result = null;

        // Version two handling
        if (localGame?.SetupDataVersion == "v2")
        {
            // Returns early and skips conversion, because the stored data already has the target
            // shape.
            return localGame.GetSetupData<pre.V2.GameSetup>();
        }

        // Version one handling
        var legacySetup = localGame?.GetSetupData<pre.V1.GameSetup>();
        if (legacySetup != null)
        {

            // Each id lambda copies the legacy stats-engine id and external id into a V2 id and
            // sets QuadeTraId to null. Each team takes three lambdas, for the team id, the player
            // ids and the member ids. Officials stay null when the legacy list is null. An
            // official whose person id is null gets both ids set to null.
            result = new pre.V2.GameSetup
            {
                Competition = SetupDataV1Translator.ExtractCompetition(legacySetup.Competition, competition => new pre.V2.Id
                {
                    StatsEngineId = competition.CompetitionId.Id,
                    StatsEngineExternalId = competition.CompetitionId.ExternalId,
                    QuadeTraId = null
                }),
                League = SetupDataV1Translator.ExtractLeague(legacySetup.League, league => new pre.V2.Id
                {
                    StatsEngineId = league.LeagueId.Id,
                    StatsEngineExternalId = league.LeagueId.ExternalId,
                    QuadeTraId = null
                }),
                Venue = SetupDataV1Translator.ExtractVenue(legacySetup.Venue, venue => new pre.V2.Id
                {
                    StatsEngineId = venue.VenueId.Id,
                    StatsEngineExternalId = venue.VenueId.ExternalId,
                    QuadeTraId = null
                }),
                Match = SetupDataV1Translator.ExtractMatch(legacySetup.Match, match => new pre.V2.Id
                {
                    StatsEngineId = match.MatchId.Id,
                    StatsEngineExternalId = match.MatchId.ExternalId,
                    QuadeTraId = null
                }),
                Officials = legacySetup.Officials?.Select(x => SetupDataV1Translator.ExtractOfficial(x, official => new pre.V2.Id
                {
                    StatsEngineId = official.PersonId?.Id,
                    StatsEngineExternalId = official.PersonId?.ExternalId,
                    QuadeTraId = null
                })).ToArray(),
                Rules = SetupDataV1Translator.ExtractRules(legacySetup.Rules),
                TeamOne = SetupDataV1Translator.ExtractTeam(legacySetup.TeamOne, team => new pre.V2.Id
                {
                    StatsEngineId = team.TeamId.Id,
                    StatsEngineExternalId = team.TeamId.ExternalId,
                    QuadeTraId = null
                }, player => new pre.V2.Id
                {
                    StatsEngineId = player.PersonId.Id,
                    StatsEngineExternalId = player.PersonId.ExternalId,
                    QuadeTraId = null
                }, member => new pre.V2.Id
                {
                    StatsEngineId = member.PersonId.Id,
                    StatsEngineExternalId = member.PersonId.ExternalId,
                    QuadeTraId = null
                }),
                TeamTwo = SetupDataV1Translator.ExtractTeam(legacySetup.TeamTwo, team => new pre.V2.Id
                {
                    StatsEngineId = team.TeamId.Id,
                    StatsEngineExternalId = team.TeamId.ExternalId,
                    QuadeTraId = null
                }, player => new pre.V2.Id
                {
                    StatsEngineId = player.PersonId.Id,
                    StatsEngineExternalId = player.PersonId.ExternalId,
                    QuadeTraId = null
                }, member => new pre.V2.Id
                {
                    StatsEngineId = member.PersonId.Id,
                    StatsEngineExternalId = member.PersonId.ExternalId,
                    QuadeTraId = null
                })
            };

        }

        // Stays null when the V1 read returned nothing. Otherwise it holds the newly built V2
        // setup, which is returned without being written back to the game.
        return result;

    }

}
