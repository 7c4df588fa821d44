/*
 * Read-only record of one technical foul, built within the assembly by copying the team, player,
 * time and subtype fields of a FoulStatistic.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Statistics;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Model
{
    public sealed class TechnicalFoul
    {
        public TeamIdDto TeamId { get; }

        /// <summary>
        /// Nullable, so a foul need not name a player; the constructor passes on whatever the
        /// statistic holds.
        /// </summary>
        public long? PlayerId { get; }

        public GameTime GameTime { get; }

        public ActionSubtypeDto FoulType { get; }

        internal TechnicalFoul(FoulStatistic foulStat)
        {
            TeamId = foulStat.TeamId;
            PlayerId = foulStat.PlayerId;
            GameTime = foulStat.Time;
            FoulType = foulStat.FoulType;
        }
    }
}
