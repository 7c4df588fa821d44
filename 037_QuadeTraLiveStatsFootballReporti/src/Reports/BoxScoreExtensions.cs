/*
 * Builds per-team standard statistics for a fixture over the full match, the first half or a given
 * phase. Each method pairs a team's box stats with possession figures read from a
 * PossessionCalculator. It first fetches possession and ball-in-play for both teams and adds the
 * two ball-in-play values. It then fetches zone possession for each team. Finally it asks
 * ModelTranslator.Translate to build one StandardTeamStats per team. The three methods differ only
 * in which calculator calls they make.
 */
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.Possession;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    public static class BoxScoreExtensions
    {
        public static TeamsValue<StandardTeamStats> ToFullTimeStandardStats(this BoxStats boxStats, PossessionCalculator possessionCalculator, string fixtureId)
        {
            var teamsPossession = possessionCalculator.GetFullTimePossession(fixtureId);
            var ballInPlay = possessionCalculator.GetFullTimeBallInPlay(fixtureId);
            // The combined total is computed once and passed to both teams' translations, so each
            // team gets its own ball-in-play value next to the same sum; for example, 30 and 25
            // give 55 for both teams.
            var totalBallInPlay = ballInPlay.TeamOneValue + ballInPlay.TeamTwoValue;
            // Zone possession is queried separately for each team id that TeamsValue.Of supplies,
            // unlike possession and ball-in-play, which come back already split by team.
            var teamZonesPossession = TeamsValue.Of(teamId => possessionCalculator.GetFullTimeZonesPossession(fixtureId, teamId));
            return TeamsValue.Of(tId => ModelTranslator.Translate(
                boxStats.GetTeamBoxStats(tId), 
                teamsPossession.GetTeamValue(tId), 
                teamZonesPossession.GetTeamValue(tId), 
                ballInPlay.GetTeamValue(tId), 
                totalBallInPlay));
        }
        
        public static TeamsValue<StandardTeamStats> ToHalfTimeStandardStats(this BoxStats boxStats, PossessionCalculator possessionCalculator, string fixtureId)
        {
            // Same sequence as the full-time method, but every figure is read through the
            // calculator's half-time calls.
            var teamsPossession = possessionCalculator.GetHalfTimePossession(fixtureId);
            var ballInPlay = possessionCalculator.GetHalfTimeBallInPlay(fixtureId);
            var totalBallInPlay = ballInPlay.TeamOneValue + ballInPlay.TeamTwoValue;
            var teamsZonePossession = TeamsValue.Of(teamId => possessionCalculator.GetHalfTimeZonesPossession(fixtureId, teamId));
            return TeamsValue.Of(tId => ModelTranslator.Translate(
                boxStats.GetTeamBoxStats(tId), 
                teamsPossession.GetTeamValue(tId), 
                teamsZonePossession.GetTeamValue(tId), 
                ballInPlay.GetTeamValue(tId), 
                totalBallInPlay));
        }
        
        public static TeamsValue<StandardTeamStats> ToPhaseStandardStats(this BoxStats boxStats, PossessionCalculator possessionCalculator, string fixtureId, Phase phase)
        {
            // The phase is passed to every calculator call, so possession, ball-in-play and zone
            // figures all cover the same phase as each other.
            var teamsPossession = possessionCalculator.GetPhasePossession(fixtureId, phase);
            var ballInPlay = possessionCalculator.GetPhaseBallInPlay(fixtureId, phase);
            var totalBallInPlay = ballInPlay.TeamOneValue + ballInPlay.TeamTwoValue;
            var teamZonesPossession = TeamsValue.Of(teamId => possessionCalculator.GetPhaseZonesPossession(fixtureId, teamId, phase));
            return TeamsValue.Of(tId => ModelTranslator.Translate(
                boxStats.GetTeamBoxStats(tId), 
                teamsPossession.GetTeamValue(tId), 
                teamZonesPossession.GetTeamValue(tId), 
                ballInPlay.GetTeamValue(tId), 
                totalBallInPlay));
        }
    }
}
