/*
 * Builds the play-by-play entry for a goal from a GoalAction, the attacking and defending teams
 * and optional goal-type info. The constructor resolves the scorer and assists from the attacking
 * roster only and collects the non-goalie skaters on ice for each side from the action's lineups.
 * GetPlayText and GetPlayTokens then read these properties, and both use GetTotalGoals and
 * GetTotalAssists to turn a player's season totals plus this goal's position in their goal or
 * assist list into a running count.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;
using System;
using Domain_Shared_Enums=QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedGoalPlay : AggregatedPlayBase
    {
        public AggregatedGoalPlay(
            int playByPlayId,
            Score score,
            Domain_Shared_Enums.TeamAdvantage? powerPlayTeamAdvantage,
            Team attackingTeam,
            Team defendingTeam,
            GoalTypeInfo goalTypeInfo,
            GoalAction action)
            : base(ActionType.Goal, playByPlayId, score, powerPlayTeamAdvantage, action, action.TeamId)
        {
            AttackingTeam = attackingTeam;
            DefendingTeam = defendingTeam;
            // Missing goal-type info becomes an empty list so the text methods can test and filter
            // GoalTypes without null checks.
            GoalTypes = goalTypeInfo?.GoalTypes ?? new List<GoalType>();

            // Scorer and assists are looked up only on the attacking roster; an id absent from it
            // leaves the property null rather than failing.
            if (action.PlayerId.HasValue)
            {
                if (attackingTeam.Players.ContainsKey(action.PlayerId.Value))
                {
                    ScoringPlayer = attackingTeam.Players[action.PlayerId.Value];
                }
            }

            if (action.PrimaryAssistingPlayerId.Value.HasValue)
            {
                if (attackingTeam.Players.ContainsKey(action.PrimaryAssistingPlayerId.Value.Value))
                {
                    FirstAssistPlayer = attackingTeam.Players[action.PrimaryAssistingPlayerId.Value.Value];
                }
            }

            if (action.SecondaryAssistingPlayerId.Value.HasValue)
            {
                if (attackingTeam.Players.ContainsKey(action.SecondaryAssistingPlayerId.Value.Value))
                {
                    SecondAssistPlayer = attackingTeam.Players[action.SecondaryAssistingPlayerId.Value.Value];
                }
            }

            // The two lineups are chosen from the scoring team id: if TeamOne scored, TeamOne's
            // lineup is attacking and TeamTwo's is defending, and the reverse otherwise.
            var attackingTeamLineup = action.TeamId == Domain_Shared_Enums.TeamId.TeamOne ? action.TeamOneLineup : action.TeamTwoLineup;
            var defendingTeamLineup = action.TeamId != Domain_Shared_Enums.TeamId.TeamOne ? action.TeamOneLineup : action.TeamTwoLineup;

            // Ids not on the roster and goalies are dropped, and a null lineup yields an empty
            // array, so on-ice lists hold skaters only.
            AttackingTeamPlayersOnIce = attackingTeamLineup?.Where(x => attackingTeam.Players.ContainsKey(x) && attackingTeam.Players[x].Position != Domain_Shared_Enums.PlayerPosition.Goalie).Select(x => attackingTeam.Players[x]).ToArray() ?? new Player[0];
            DefendingTeamPlayersOnIce = defendingTeamLineup?.Where(x => defendingTeam.Players.ContainsKey(x) && defendingTeam.Players[x].Position != Domain_Shared_Enums.PlayerPosition.Goalie).Select(x => defendingTeam.Players[x]).ToArray() ?? new Player[0];
        }

        public Team AttackingTeam { get; }

        public Team DefendingTeam { get; }

        public Player ScoringPlayer { get; }

        public Player FirstAssistPlayer { get; }

        public Player SecondAssistPlayer { get; }

        public Player[] AttackingTeamPlayersOnIce { get; }

        public Player[] DefendingTeamPlayersOnIce { get; }

        public List<GoalType> GoalTypes { get; }

        protected override bool IncludeGameClock => false;

        public override string GetPlayText()
        {
            // A penalty shot is pulled out as a prefix before "GOAL", while the remaining types go
            // in parentheses after the scorer; GetGoalTypes excludes the penalty shot so it never
            // appears twice.
            var penaltyShot = GoalTypes.Contains(GoalType.PenaltyShot) ? GoalType.PenaltyShot.AsPlayByPlayString() + " " : null;
            var goalTypes = GetGoalTypes(GoalTypes);
            if (!string.IsNullOrWhiteSpace(goalTypes))
            {
                goalTypes = $" ({goalTypes})";
            }

            var scoringPlayer = ScoringPlayer != null ? $" {PersonNameTranslator.FullNameStartingSurnameWithSeparator(this.ScoringPlayer.FirstName, this.ScoringPlayer.LastName)}" : string.Empty;
            // The season goal count is only added when a scorer was resolved.
            var seasonGoal = ScoringPlayer != null ? $", goal number {GetTotalGoals()} for season" : string.Empty;
            // Assists are written surname first with a comma; unresolved assists are null here and
            // filtered out before joining with " and ".
            var assistPlayers = new[]
            {
                this.FirstAssistPlayer != null ? this.FirstAssistPlayer.LastName + ", " + this.FirstAssistPlayer.FirstName : null,
                this.SecondAssistPlayer != null ? this.SecondAssistPlayer.LastName + ", " + this.SecondAssistPlayer.FirstName : null
            };
            var assists = this.FirstAssistPlayer != null || this.SecondAssistPlayer != null ? ", Assist by " + string.Join(" and ", assistPlayers.Where(x => !string.IsNullOrWhiteSpace(x))) : string.Empty;
            var attackingTeamPlayers = AttackingTeamPlayersOnIce.Any() ? $", On ice for {AttackingTeam.ShortCode}: " + string.Join("; ", this.AttackingTeamPlayersOnIce.Select(x => PersonNameTranslator.FullNameStartingSurnameWithSeparator(x.FirstName, x.LastName) ?? "")) : string.Empty;
            var defendingTeamPlayers = DefendingTeamPlayersOnIce.Any() ? $", On ice for {DefendingTeam.ShortCode}: " + string.Join("; ", this.DefendingTeamPlayersOnIce.Select(x => PersonNameTranslator.FullNameStartingSurnameWithSeparator(x.FirstName, x.LastName) ?? "")) : string.Empty;
            return $"[{GameClockElapsed:mm\\:ss}] {penaltyShot}GOAL by {AttackingTeam.Name}{scoringPlayer}{goalTypes}{assists}{attackingTeamPlayers}{defendingTeamPlayers}{seasonGoal}.";
        }

        public override string GetPlayTokens()
        {
            var attackingTeam = AttackingTeam.TeamAdvantage == Domain_Shared_Enums.TeamAdvantage.Home ? "H" : "V";
            var assistPermutations = FirstAssistPlayer?.JerseyNumber == null && SecondAssistPlayer?.JerseyNumber == null
                ? string.Empty
                : $" ASSIST:{FirstAssistPlayer?.JerseyNumber},{SecondAssistPlayer?.JerseyNumber}";
            // The token line uses GameClock while the play text uses GameClockElapsed.
            return $"SHOT:{attackingTeam},{ScoringPlayer?.JerseyNumber},G,{GameClock:mm\\:ss}{assistPermutations}" +
                $" +:{string.Join(",", this.AttackingTeamPlayersOnIce.Select(x => x.JerseyNumber))}" +
                $" -:{string.Join(",", this.DefendingTeamPlayersOnIce.Select(x => x.JerseyNumber))}" +
                $" #:{GetTotalGoals()},{GetTotalAssists(FirstAssistPlayer)},{GetTotalAssists(SecondAssistPlayer)}";
        }
        /// <summary>
        /// Returns an empty string when the only type is a penalty shot or the list is empty, which
        /// GetPlayText uses to omit the parentheses.
        /// </summary>
        private string GetGoalTypes(IEnumerable<GoalType> goalTypes)
        {
            return string.Join(", ", goalTypes.Where(x => x != GoalType.PenaltyShot).Select(x => x.AsPlayByPlayString()));
        }

        /// <summary>
        /// Zero stands in for an unknown scorer so the token line still has a numeric field.
        /// </summary>
        private int GetTotalGoals()
        {
            if (ScoringPlayer == null)
            {
                return 0;
            }

            // Season goals plus the zero-based position of this goal in the player's GoalIds plus
            // one, e.g. 5 prior goals and this goal at index 2 gives 8.
            return ScoringPlayer.SeasonStatistics.Goals + ScoringPlayer.GoalIds.IndexOf(ActionId.Value) + 1;
        }

        /// <summary>
        /// Same counting rule as GetTotalGoals but over assists, returning 0 for an unresolved
        /// assist player.
        /// </summary>
        private int GetTotalAssists(Player player)
        {
            if (player == null)
            {
                return 0;
            }

            return player.SeasonStatistics.Assists + player.AssistIds.IndexOf(ActionId.Value) + 1;
        }
    }
}
