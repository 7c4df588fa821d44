/*
 * Turns a data-warehouse fixture into a not-yet-started remote local game record. It copies the
 * competition, match number, team names and codes and the scheduled time, and stores the whole
 * fixture serialized as setup data.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    static class DwhFixtureExtensions
    {
        public static LocalGame ToLocalGame(this Fixture fixture, string fixtureId, string version)
        {
            // The fixture id doubles as the stream key. Each null-conditional chain yields null
            // when a link is missing, but once Teams is present, entries 0 and 1 are indexed
            // directly as team one and team two. A missing match time becomes default(DateTime)
            // before ChangeKindToUtc.
            return new LocalGame
            {
                FixtureId = fixtureId,
                StreamKey = fixtureId,
                GameKind = QuadeTra.LiveStats.Models.GameKind.Remote,
                CompetitionName = fixture.MatchInformation?.Competition?.CompetitionName,
                GameId = fixture.MatchInformation?.Match?.MatchNumber?.ToString(),
                SetupData = GameSetupDataSerializer.Serialize(fixture),
                GameState = QuadeTra.LiveStats.Models.GameState.NotStarted,
                LastUpdatedAtUtc = DateTime.UtcNow,
                TeamOneName = fixture.MatchInformation?.Teams?.TeamsCollection[0]?.Details?.TeamName,
                TeamOneCode = fixture.MatchInformation?.Teams?.TeamsCollection[0]?.Details?.TeamCode,
                TeamTwoName = fixture.MatchInformation?.Teams?.TeamsCollection[1]?.Details?.TeamName,
                TeamTwoCode = fixture.MatchInformation?.Teams?.TeamsCollection[1]?.Details?.TeamCode,
                ScheduledDate = (fixture.MatchInformation?.Match?.MatchTimeUtc).GetValueOrDefault().ChangeKindToUtc(),
                ApplicationVersion = version
            };
        }
    }
}
