/*
 * Records a goalie change for a team as a play-by-play entry. It is built either from a
 * substitution action, resolving the incoming player through the roster, or directly from a known
 * player and clock. The text names the goalie or prints EMPTY NET. Because IncludeGameClock is not
 * overridden, GetPlay puts the game clock in front of the GOALIE tokens.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using System;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedSubstitutionPlay : AggregatedPlayBase
    {
        private readonly Guid teamPlayerId = Guid.Empty;

        public AggregatedSubstitutionPlay(int playByPlayId, Score score, TeamAdvantage? powerPlayTeamAdvantage, Team team, SubstitutionAction action) : base(ActionType.Substitution, playByPlayId, score, powerPlayTeamAdvantage, action, action.TeamId)
        {
            Team = team;
            // A null PlayerIn falls back to the teamPlayerId field for the roster lookup. If that
            // id is not on the roster either, PlayerIn stays null.
            var playerId = action.PlayerIn ?? teamPlayerId;

            if (team.Players.ContainsKey(playerId))
            {
                PlayerIn = team.Players[playerId];
            }
        }

        /// <summary>
        /// Builds an entry that is not tied to any action: zero score, no power-play side, period
        /// sequence 1, zero elapsed time and a null ActionId.
        /// </summary>
        public AggregatedSubstitutionPlay(int playByPlayId, Team team, Player playerIn, TimeSpan gameClock, PeriodType periodType) : base(ActionType.Substitution, playByPlayId, Score.Zero, null, 1, gameClock, TimeSpan.Zero, periodType, team.TeamId)
        {
            Team = team;
            PlayerIn = playerIn;
        }

        public Team Team { get; }

        public Player PlayerIn { get; }

        public override string GetPlayText()
        {
            // A team-player entry prints EMPTY NET instead of a personal name.
            string playerInText = PlayerIn != null
                ? PlayerIn.IsTeamPlayer ? "EMPTY NET " : PersonNameTranslator.FullNameStartingSurnameWithSeparator(PlayerIn.FirstName, PlayerIn.LastName) + " "
                : string.Empty;

            return $"[{GameClockElapsed:mm\\:ss}] {playerInText}at goalie for {Team.ShortCode}.";
        }

        public override string GetPlayTokens()
        {
            var homeOrVisting = Team.TeamAdvantage == TeamAdvantage.Home ? "H" : "V";

            // With the base clock prefix, a home goalie wearing 30 at 05:00 gives "T:05:00
            // GOALIE:H,30,05:00" from GetPlay.
            return $"GOALIE:{homeOrVisting},{PlayerIn?.JerseyNumber},{GameClock:mm\\:ss}";
        }
    }
}
