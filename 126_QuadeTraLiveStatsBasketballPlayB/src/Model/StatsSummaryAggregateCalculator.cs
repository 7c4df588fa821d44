/*
 * Builds running team and player stats as game actions are fed in order through Process. For each
 * action it adds the action's own summary to its team's totals and, if there is a player, to that
 * player's totals. It then stores copies of those totals and both team scores on the action. Team
 * foul counts go back to zero when play moves between two non-overtime periods. This makes the
 * results depend on the order in which actions are processed.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model;

internal class StatsSummaryAggregateCalculator
{
    private readonly TeamGameSummary _team1Summary;
    private readonly TeamGameSummary _team2Summary;
    private Period _currentPeriod;

    public StatsSummaryAggregateCalculator()
    {
        _team1Summary = new TeamGameSummary();
        _team2Summary = new TeamGameSummary();
        _currentPeriod = new Period(1, false);
    }

    public void Process(GameAction gameAction)
    {
        // Actions for any team other than Team1 or Team2 are skipped and get no snapshots.
        if (gameAction is null || gameAction.TeamId.NotIn(TeamIdDto.Team1, TeamIdDto.Team2))
        {
            return;
        }

        // Going from period 1 to period 2 resets both team foul counts. Moving into or out of an
        // overtime period keeps them, and player foul counts are never reset.
        if (_currentPeriod != gameAction.Time.PeriodTime.Period)
        {
            if (!_currentPeriod.IsOvertime && !gameAction.Time.PeriodTime.Period.IsOvertime)
            {
                _team1Summary.TeamSummary.FoulsCount = 0;
                _team2Summary.TeamSummary.FoulsCount = 0;
            }

            _currentPeriod = gameAction.Time.PeriodTime.Period;
        }

        var statsSummary = gameAction.ConvertToStatsSummary();

        var teamSummary = gameAction.TeamId == TeamIdDto.Team1 ? _team1Summary : _team2Summary;

        teamSummary.TeamSummary.AddFrom(statsSummary);
        // When there is no player, StatsSummaryForPlayer ends up null. This is why the display
        // strings check it for null.
        StatsSummary playerStatsSummary = null;
        if (gameAction.Player is not null)
        {
            playerStatsSummary = teamSummary.GetSummaryForPlayer(gameAction.Player.Id.LiveStatsId);
            playerStatsSummary.AddFrom(statsSummary);
        }

        // The clones store a snapshot as of this action, so later actions do not change what this
        // action shows.
        gameAction.StatsSummaryForTeam = teamSummary.TeamSummary.Clone();
        gameAction.StatsSummaryForPlayer = playerStatsSummary?.Clone();

        // Both scores are recorded on every action, including actions by the other team.
        gameAction.Team1Score = _team1Summary.TeamSummary.PointsCount;
        gameAction.Team2Score = _team2Summary.TeamSummary.PointsCount;
    }

    private class TeamGameSummary
    {
        private readonly Dictionary<long, StatsSummary> _playersSummary;

        public StatsSummary TeamSummary { get; }

        public TeamGameSummary()
        {
            TeamSummary = new StatsSummary();
            _playersSummary = new Dictionary<long, StatsSummary>();
        }

        /// <summary>
        /// Summaries are keyed by the player's LiveStatsId and created empty the first time a
        /// player is looked up. The same object is returned on later lookups, so AddFrom builds up
        /// the player's totals.
        /// </summary>
        public StatsSummary GetSummaryForPlayer(long playerId)
        {
            if (!_playersSummary.TryGetValue(playerId, out var playerSummary))
            {
                playerSummary = new StatsSummary();
                _playersSummary.Add(playerId, playerSummary);
            }

            return playerSummary;
        }
    }
}
