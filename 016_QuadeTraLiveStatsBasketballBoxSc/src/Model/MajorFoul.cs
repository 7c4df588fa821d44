/*
 * Read-only record of a foul's team, player, game time and foul type, taken from a foul statistic.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Statistics;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Model
{
    public sealed class MajorFoul
    {
        public TeamIdDto TeamId { get; }

        public long? PlayerId { get; }

        public GameTime GameTime { get; }

        public ActionSubtypeDto FoulType { get; }

        /// <summary>
        /// Only code in this assembly can create it, and its values are fixed at construction.
        /// </summary>
        internal MajorFoul(FoulStatistic foulStatistic)
        {
            TeamId = foulStatistic.TeamId;
            PlayerId = foulStatistic.PlayerId;
            GameTime = foulStatistic.Time;
            FoulType = foulStatistic.FoulType;
        }
    }
}
