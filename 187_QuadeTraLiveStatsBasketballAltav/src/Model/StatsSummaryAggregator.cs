/*
 * Keeps running totals for two teams and each of their players while game actions are fed in one
 * at a time. Process adds an action's own counts to its team and player totals. It then stores
 * copies of those totals on the action, so each action carries the totals as of that moment and
 * later additions do not change them. Team foul counts restart whenever an action's period differs
 * from the last one seen.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model
{
    internal class StatsSummaryAggregator
    {
        private readonly TeamGameSummary team1Summary;
        private readonly TeamGameSummary team2Summary;
        private Period currentPeriod;

        public StatsSummaryAggregator()
        {
            team1Summary = new TeamGameSummary();
            team2Summary = new TeamGameSummary();
            currentPeriod = new Period(1, false);
        }

        public void Process(Model.GameActions.GameAction gameAction)
        {
            // Actions for any team other than Team1 or Team2 are ignored and get no summaries.
            if (gameAction == null || gameAction.TeamId.NotIn(TeamIdDto.Team1, TeamIdDto.Team2))
            {
                return;
            }

            // Only team fouls reset, while player fouls stay cumulative. For example, a team with
            // 4 fouls in period 1 whose first period-2 action is a foul ends at 1.
            if (currentPeriod != gameAction.Time.PeriodTime.Period)
            {
                team1Summary.TeamSummary.FoulsCount = 0;
                team2Summary.TeamSummary.FoulsCount = 0;
                currentPeriod = gameAction.Time.PeriodTime.Period;
            }

            var actionStatsSummary = gameAction.ConvertToStatsSummary();

            var teamSummary = gameAction.TeamId == TeamIdDto.Team1 ? team1Summary : team2Summary;

            teamSummary.TeamSummary.AddFrom(actionStatsSummary);

            StatsSummary playerSummary = null;

            if (gameAction.Player != null)
            {
                playerSummary = teamSummary.GetSummaryForPlayer(gameAction.Player.Id);
                playerSummary.AddFrom(actionStatsSummary);
            }
            
            gameAction.StatsSummaryForTeam = teamSummary.TeamSummary.Clone();
            gameAction.StatsSummaryForPlayer = playerSummary?.Clone();
        }

        private class TeamGameSummary
        {
            private readonly Dictionary<int, StatsSummary> playersSummary;

            public StatsSummary TeamSummary { get; }

            public TeamGameSummary()
            {
                TeamSummary = new StatsSummary();
                playersSummary = new Dictionary<int, StatsSummary>();
            }

            /// <summary>
            /// Creates an empty summary the first time a player id is seen, and keeps these
            /// summaries separately for each team.
            /// </summary>
            public StatsSummary GetSummaryForPlayer(int playerId)
            {
                StatsSummary summary;

                if (playersSummary.TryGetValue(playerId, out summary) == false)
                {
                    summary = new StatsSummary();

                    playersSummary.Add(playerId, summary);
                }

                return summary;
            }
        }
    }
}
