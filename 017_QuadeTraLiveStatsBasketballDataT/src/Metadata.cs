/*
 * Holds the descriptive details read from a remote fixture's metadata: statistician, start time,
 * team and competition names, match state, finish state and names format.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public class Metadata
    {
        public string StatisticianName { get; set; }
        public DateTime? GameStartTimeUtc { get; set; }
        public string Team1Name { get; set; }
        public string Team2Name { get; set; }
        public string CompetitionName { get; set; }
        public FinishStateDto? MatchFinish { get; set; }
        public MatchStateDto MatchState { get; set; }
        public NamesFormat NamesFormat { get; set; }

        /// <summary>
        /// Assigns each of the eight properties to a new instance, so reassigning a property on the
        /// copy leaves this one unchanged.
        /// </summary>
        internal Metadata Copy()
        {
            return new Metadata
            {
                StatisticianName = StatisticianName,
                GameStartTimeUtc = GameStartTimeUtc,
                CompetitionName = CompetitionName,
                Team1Name = Team1Name,
                Team2Name = Team2Name,
                MatchState = MatchState,
                NamesFormat = NamesFormat,
                MatchFinish = MatchFinish
            };
        }
    }
}
