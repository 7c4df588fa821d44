/*
 * Records one pass play: completion, interception, sack and touchdown flags, with distances,
 * direction, a behind-the-line flag and the yard line of any interception.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class PassStatistics : BasePlayStatisticsModel
    {
        public Guid ActionId { get; set; }
        public bool Completed { get; set; }
        /// <summary>
        /// Completed, Intercepted and Sacked are independent flags; nothing in the class stops more
        /// than one being set.
        /// </summary>
        public bool Intercepted { get; set; }
        public bool Sacked { get; set; }
        public int SackedYards { get; set; }
        public bool Touchdown { get; set; }
        public bool BehindLoS { get; set; }
        public int Distance { get; set; }
        public int AirTravelDistance { get; set; }
        public Direction? Direction { get; set; }
        public YardLine InterceptedAtYardLine { get; set; }

        public PassStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        {
        }
    }
}
