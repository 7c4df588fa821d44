/*
 * A team's row in a box score, keeping its own copy of each player's entry keyed by player id.
 * Counters inherited from Entry hold actions credited to the team itself, the Personal properties
 * sum the players, and the Total properties add both. CompleteCalculations rebuilds the player
 * sums, playing time, bench points and efficiencies from zero on each call, so it can run again
 * after more statistics arrive.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model
{
    public class TeamEntry : Entry
    {
        private readonly Dictionary<int, PlayerEntry> playersBoxScoreEntries;

        /// <summary>
        /// Sum of player turnovers, filled only by CompleteCalculations; TotalTurnoversCount adds
        /// the turnovers recorded on the team itself.
        /// </summary>
        public int PerosnalTurnoversCount { get; private set; }

        public int TotalTurnoversCount => PerosnalTurnoversCount + TurnoversCount;

        public int PersonalOffensiveReboundsCount { get; internal set; }

        public int PersonalDefensiveReboundsCount { get; internal set; }

        public int PersonalReboundsCount => PersonalOffensiveReboundsCount + PersonalDefensiveReboundsCount;

        public int TotalOffensiveReboundsCount => PersonalOffensiveReboundsCount + OffensiveReboundsCount;

        public int TotalDefensiveReboundsCount => PersonalDefensiveReboundsCount + DefensiveReboundsCount;

        public int TotalReboundsCount => PersonalReboundsCount + ReboundsCount;

        public int TeamFoulsCount { get; internal set; }

        public int BenchPoints { get; private set; }

        public TeamEntry(TeamIdDto teamId, PlayerEntry[] players)
        {
            switch (teamId)
            {
                // For this switch to compile, default(TeamIdDto) must differ from Team1 and Team2.
                // An unset id throws ArgumentOutOfRangeException; any other unknown value throws
                // InvalidOperationException.
                case default(TeamIdDto):
                    throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);

                case TeamIdDto.Team1:
                case TeamIdDto.Team2:
                    break;

                default:
                    throw new InvalidOperationException($"Unexpected {nameof(TeamIdDto)} value encountered: {teamId}.");
            }

            // Each player is copied, so entries are not shared with the caller's array. A null
            // array leaves the dictionary null, and duplicate ids make ToDictionary throw
            // ArgumentException.
            playersBoxScoreEntries = players?.Select(p => new PlayerEntry(p)).ToDictionary(p => p.Id);
        }

        public PlayerEntry GetPlayerBoxScoreEntry(int playerId)
        {
            if (playersBoxScoreEntries.TryGetValue(playerId, out var entry))
            {
                return entry;
            }

            return null;
        }

        public List<PlayerEntry> GetAllPlayersBoxScoreEntires()
        {
            // Ordered by ShirtNumber's own comparison; a new list is built on each call.
            return playersBoxScoreEntries.Values.OrderBy(p => p.ShirtNumber).ToList();
        }

        internal void CompleteCalculations(EfficiencyCalculator efficiencyCalculator)
        {
            // Every aggregate is reset first, so repeated calls do not double-count.
            Efficiency = null;
            BenchPoints = 0;
            // Team offensive efficiency starts at zero, not null, and becomes the sum of the
            // player values, with a null player value counting as zero.
            OffensiveEfficiency = 0;
            PerosnalTurnoversCount = 0;
            PersonalDefensiveReboundsCount = 0;
            PersonalOffensiveReboundsCount = 0;
            PlayingTime = TimeSpan.Zero;
            foreach (var player in playersBoxScoreEntries.Values)
            {
                PlayingTime += player.PlayingTime;
                // Only the points of players not marked as starters count as bench points.
                BenchPoints += player.IsStarter ? 0 : player.Points;
                PerosnalTurnoversCount += player.TurnoversCount;
                PersonalDefensiveReboundsCount += player.DefensiveReboundsCount;
                PersonalOffensiveReboundsCount += player.OffensiveReboundsCount;
                player.Efficiency = null;
                if (efficiencyCalculator.TryCalculateEfficiency(player, out var eff))
                {
                    player.Efficiency = eff;
                }

                player.CalculateOffensiveEfficiency();
                OffensiveEfficiency += player.OffensiveEfficiency ?? 0;
            }

            // Team efficiency stays null when the calculator returns false.
            if (efficiencyCalculator.TryCalculateEfficiency(this, out var teamEff))
            {
                Efficiency = teamEff;
            }
        }
    }
}
