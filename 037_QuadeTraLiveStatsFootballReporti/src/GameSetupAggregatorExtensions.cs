/*
 * Builds the report's person models for one fixture from a GameSetupAggregator. It reads the
 * players, or the staff, of both teams, maps each person through ModelTranslator.Translate, and
 * pairs the two sequences into TeamsPlayers or TeamsStaff, with team one first.
 */
using System.Linq;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;

namespace QuadeTra.LiveStats.Football.ReportingService
{
    public static class GameSetupAggregatorExtensions
    {
        public static TeamsPlayers GetTeamsPlayers(
            this GameSetupAggregator gameSetupAggregator, string fixtureId)
        {
            // Select is lazy, so Translate runs when these sequences are enumerated, not inside
            // this method.
            var teamOnePlayers = gameSetupAggregator.GetTeamOnePlayers(fixtureId).Select(ModelTranslator.Translate);
            var teamTwoPlayers = gameSetupAggregator.GetTeamTwoPlayers(fixtureId).Select(ModelTranslator.Translate);

            return new TeamsPlayers(teamOnePlayers, teamTwoPlayers);
        }

        public static TeamsStaff GetTeamsStaff(this GameSetupAggregator gameSetupAggregator, string fixtureId)
        {
            // Staff is reached through the team object, so a null team or a null Staff collection
            // makes this line throw.
            var teamOneStaff = gameSetupAggregator
                .GetTeamOne(fixtureId)
                .Staff
                .Select(ModelTranslator.Translate);

            var teamTwoStaff = gameSetupAggregator
                .GetTeamTwo(fixtureId)
                .Staff
                .Select(ModelTranslator.Translate);

            return new TeamsStaff(teamOneStaff, teamTwoStaff);
        }
    }
}
