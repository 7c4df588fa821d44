/*
 * Holds one team's box score together with its players' entries, keyed by player id. The
 * constructor checks the team id and creates an empty entry for each player. Other code in the
 * assembly then fills the counts. CompleteCalculations sums player values into the team's personal
 * rebound and turnover counts, bench points, playing time and offensive efficiency, and sets the
 * efficiencies. Totals and points per possession read those sums, so they are only complete after
 * CompleteCalculations has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Model
{
    public class TeamEntry : Entry
    {
        public int PersonalTurnoversCount { get; private set; }
        /// <summary>
        /// Totals add the players' summed counts to the counts the team entry holds itself in its
        /// inherited properties.
        /// </summary>
        public int TotalTurnoversCount => PersonalTurnoversCount + TurnoversCount;
        public int PersonalOffensiveReboundsCount { get; internal set; }
        public int PersonalDefensiveReboundsCount { get; internal set; }
        public int PersonalReboundsCount => PersonalOffensiveReboundsCount + PersonalDefensiveReboundsCount;
        public int TotalOffensiveReboundsCount => PersonalOffensiveReboundsCount + OffensiveReboundsCount;
        public int TotalDefensiveReboundsCount => PersonalDefensiveReboundsCount + DefensiveReboundsCount;
        public int TotalReboundsCount => PersonalReboundsCount + ReboundsCount;
        public int TeamFoulsCount { get; internal set; }
        public int OffensiveDeadBallRebounds { get; internal set; }
        public int DefensiveDeadBallRebounds { get; internal set; }
        public int BenchPoints { get; private set; }

        /// <summary>
        /// Points registered at game level by source provider
        /// This total may differ from the total of the sum of the players points
        /// </summary>
        public int TeamPoints { get; internal set; }

        public double PointsPerPossession { get { return CalculatePointsPerPossession(); } }

        /// <summary>
        /// Estimates possessions as field goal attempts plus 0.44 times free throw attempts, minus
        /// offensive rebounds, plus turnovers. It excludes points from free throws after offensive
        /// technical fouls. For example, 80 points over 70 + 8.8 - 10 + 12 = 80.8 possessions give
        /// about 0.99. A zero denominator yields NaN or infinity, which is returned as 0.
        /// </summary>
        private double CalculatePointsPerPossession()
        {
            var total = (Points - FreeThrowsAfterOffensiveTechnicalFouls.MadePointsCount) / (FieldGoals.AttemptedShotsCount + 0.44 * FreeThrows.AttemptedShotsCount -
                                                                               TotalOffensiveReboundsCount + TotalTurnoversCount);
            if (double.IsNaN(total) || double.IsInfinity(total))
            {
                return 0;
            }
            return total;
        }

        private readonly Dictionary<long, PlayerEntry> _playersBoxScoreEntries = new Dictionary<long, PlayerEntry>();

        /// <summary>
        /// Only Team1 and Team2 are accepted. The enum's default value throws
        /// ArgumentOutOfRangeException, and any other value throws InvalidOperationException.
        /// </summary>
        public TeamEntry(TeamIdDto teamId, IEnumerable<PlayerModel> players)
        {
            switch (teamId)
            {
                case TeamIdDto.Team1:
                case TeamIdDto.Team2:
                    break;

                case default(TeamIdDto):
                {
                    throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
                }

                default:
                {
                    throw new InvalidOperationException($"Unexpected {nameof(TeamIdDto)} value encountered: {teamId}.");
                }
            }

            foreach (var p in players)
            {
                var entry = new PlayerEntry(
                    p.Id.LiveStatsId,
                    p.Pno,
                    p.ShirtNumber,
                    p.Name,
                    p.Surname,
                    p.InternationalName,
                    p.InternationalSurname,
                    p.IsStarter,
                    p.IsCaptain,
                    p.Position,
                    p.SportClass);

                // Add throws on a second player with the same live stats id, so player ids must be
                // unique within the team.
                _playersBoxScoreEntries.Add(entry.Id, entry);
            }
        }

        public PlayerEntry GetPlayerBoxScoreEntry(long playerId)
        {
            // Returns null for an unknown player id.
            return _playersBoxScoreEntries.TryGetValue(playerId, out var entry) ? entry : null;
        }

        public IEnumerable<PlayerEntry> GetAllPlayersBoxScoreEntries()
        {
            // Returns a new list ordered by shirt number, separate from the internal dictionary.
            return _playersBoxScoreEntries.Values.OrderBy(p => p.ShirtNumber).ToList();
        }

        /// <summary>
        /// Resets the values it sums before the loop, so calling it again recalculates the totals
        /// instead of doubling them. Team efficiency, and each player's efficiency, stay null when
        /// the calculator can't compute them.
        /// </summary>
        internal void CompleteCalculations(EfficiencyCalculator efficiencyCalculator)
        {
            Efficiency = null;
            BenchPoints = 0;
            OffensiveEfficiency = 0;
            PersonalTurnoversCount = 0;
            PersonalDefensiveReboundsCount = 0;
            PersonalOffensiveReboundsCount = 0;
            PlayingTime = TimeSpan.Zero;

            foreach (var playerEntry in _playersBoxScoreEntries.Values)
            {
                PlayingTime += playerEntry.PlayingTime;
                // Only non-starters' points count as bench points.
                BenchPoints += playerEntry.IsStarter ? 0 : playerEntry.Points;

                PersonalTurnoversCount += playerEntry.TurnoversCount;
                PersonalDefensiveReboundsCount += playerEntry.DefensiveReboundsCount;
                PersonalOffensiveReboundsCount += playerEntry.OffensiveReboundsCount;

                playerEntry.Efficiency = null;

                if (efficiencyCalculator.TryCalculateEfficiency(playerEntry, out var playerEfficiency))
                {
                    playerEntry.Efficiency = playerEfficiency;
                }

                playerEntry.CalculateOffensiveEfficiency();

                // A player without offensive efficiency adds 0.
                OffensiveEfficiency += playerEntry.OffensiveEfficiency.GetValueOrDefault();
            }

            // Team efficiency is computed after the loop, so the sums above are complete when the
            // calculator reads this entry.
            if (efficiencyCalculator.TryCalculateEfficiency(this, out var efficiency))
            {
                Efficiency = efficiency;
            }
        }
    }
}
