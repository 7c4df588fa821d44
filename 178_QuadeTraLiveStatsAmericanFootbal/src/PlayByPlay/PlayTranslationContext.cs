/*
 * Holds what the translators read while turning a play into text: fixture id, the play, its
 * actions, its statistics, the name format and the two teams' details. It also carries mutable
 * state, the last active player per team. One translator can record a name that a later one, such
 * as the fumble or kneel-down translator, reads back. A stored name stays until it is overwritten.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay
{
    public class PlayTranslationContext
    {
        private readonly TeamDetails teamOne;
        private readonly TeamDetails teamTwo;
        public string FixtureId { get; }
        public PlayStatistics Statistics { get; }
        public PlayerNameFormat PlayerNameFormat { get; }
        public Play Play { get; }
        public GameAction[] PlayActions { get; }

        private string lastActiveTeamOnePlayer;
        private string lastActiveTeamTwoPlayer;

        public PlayTranslationContext(string fixtureId,
            Play play,
            GameAction[] playActions,
            PlayStatistics statistics,
            PlayerNameFormat playerNameFormat,
            TeamDetails teamOne,
            TeamDetails teamTwo)
        {
            FixtureId = fixtureId;
            Statistics = statistics;
            PlayerNameFormat = playerNameFormat;
            Play = play;
            PlayActions = playActions;
            this.teamOne = teamOne;
            this.teamTwo = teamTwo;
        }

        /// <summary>
        /// Any team id other than TeamId.TeamOne is treated as team two, so only two sides are ever
        /// tracked.
        /// </summary>
        public void SetLastActivePlayer(string playerName, TeamId teamId)
        {
            if (teamId == TeamId.TeamOne)
            {
                lastActiveTeamOnePlayer = playerName;
            }
            else
            {
                lastActiveTeamTwoPlayer = playerName;
            }
        }

        public string GetLastActivePlayer(TeamId teamId)
        {
            // Returns null until a name has been set for that side.
            return teamId == TeamId.TeamOne ? lastActiveTeamOnePlayer : lastActiveTeamTwoPlayer;
        }

        public string GetTeamShortCodeForReport(TeamId teamId)
        {
            // The long code is preferred for reports; the short code is used only when the long
            // code is null or empty.
            string reportTeamShortCode = GetTeamDetails(teamId).LongCode;
            return !string.IsNullOrEmpty(reportTeamShortCode) ? reportTeamShortCode : GetTeamDetails(teamId).ShortCode;
        }

        private TeamDetails GetTeamDetails(TeamId teamId)
        {
            // Follows the same two-way rule as the last active player: anything other than TeamOne
            // maps to team two.
            return teamId == TeamId.TeamOne ? teamOne : teamTwo;
        }
    }
}
