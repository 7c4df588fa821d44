/*
 * Records one play's down outcome: which way a first down was gained, the down attempted and
 * whether a conversion was made.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class DownStatistics : BasePlayStatisticsModel
    {
        public bool FirstDownByRush { get; set; }
        public bool FirstDownByPass { get; set; }
        public bool FirstDownByPenalty { get; set; }
        /// <summary>
        /// True if any of the three cause flags is set, so a first down gained only by penalty
        /// still counts.
        /// </summary>
        public bool IsFirstDown => FirstDownByPass || FirstDownByRush || FirstDownByPenalty;
        public DownNumber? DownAttempt { get; set; }
        public bool ConversionMade { get; set; }

        /// <summary>
        /// The player or team defaults to null, so a down can be recorded with only a team id.
        /// </summary>
        public DownStatistics(TeamId teamId, PlayerOrTeam playerOrTeam = null) : base(teamId, playerOrTeam)
        {
        }

    }
}
