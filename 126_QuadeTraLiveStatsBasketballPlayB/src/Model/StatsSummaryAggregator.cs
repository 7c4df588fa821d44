/*
 * Feeds game actions through per-team running totals and stamps each action with snapshots of its
 * team's and player's totals as they stand after it. Process must receive actions in game order,
 * because it detects period changes from one action to the next. At a change between two regular
 * periods it resets both teams' foul counts, and it keeps them when either side is overtime. Each
 * team total owns a per-player map whose entries are created on first use.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model
{
    internal class StatsSummaryAggregator
    {
        private readonly TeamGameSummary team1Summary;
        private readonly TeamGameSummary team2Summary;
        /// <summary>
        /// Starts at period 1 and is replaced whenever an action from a different period arrives.
        /// </summary>
        private Period currentPeriod;

        public StatsSummaryAggregator()
        {
            team1Summary = new TeamGameSummary();
            team2Summary = new TeamGameSummary();
            currentPeriod = new Period(1, false);
        }

        public void Process(GameAction gameAction)
        {
            // Actions without Team1 or Team2, such as a jump ball situation, change no totals and
            // get no snapshot.
            if (gameAction == null || gameAction.TeamId.NotIn(TeamIdDto.Team1, TeamIdDto.Team2))
            {
                return;
            }
            
            if (currentPeriod != gameAction.Time.PeriodTime.Period)
            {
                // Going from regular period 1 to regular period 2 zeroes both foul counts. Any
                // change into, out of or between overtime periods keeps them.
                if (!currentPeriod.IsOvertime && !gameAction.Time.PeriodTime.Period.IsOvertime)
                {
                    team1Summary.TeamSummary.FoulsCount = 0;
                    team2Summary.TeamSummary.FoulsCount = 0;
                }
                currentPeriod = gameAction.Time.PeriodTime.Period;
            }

            var statsSummary = gameAction.ConvertToStatsSummary();

            var teamGameSummary = gameAction.TeamId == TeamIdDto.Team1 ? team1Summary : team2Summary;
            teamGameSummary.TeamSummary.AddFrom(statsSummary);

            StatsSummary playerSummary = null;
            if (gameAction.Player != null)
            {
                playerSummary = teamGameSummary.GetSummaryForPlayer(gameAction.Player.Id);
                playerSummary.AddFrom(statsSummary);
            }

            // The snapshot is taken after this action was added, so it includes the action's own
            // stats.
            gameAction.StatsSummaryForTeam = teamGameSummary.TeamSummary.Clone();
            // Actions with no player get a null player snapshot.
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
            /// The first request for an id creates and stores an empty summary, so later calls for
            /// that id return the same object.
            /// </summary>
            public StatsSummary GetSummaryForPlayer(int playerId)
            {
                if (!playersSummary.TryGetValue(playerId, out var summary))
                {
                    summary = new StatsSummary();
                    playersSummary.Add(playerId, summary);
                }
                return summary;
            }
        }
    }
}
