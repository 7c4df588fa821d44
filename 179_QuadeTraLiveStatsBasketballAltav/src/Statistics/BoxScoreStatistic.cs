/*
 * Base for every box score statistic. It holds the game action id as Id, the team, an optional
 * player and the game time, and each subclass defines how Apply changes a BoxScore.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal abstract class BoxScoreStatistic : IIdentifiable<int>
    {
        public int Id { get; }
        public TeamIdDto TeamId { get; set; }
        /// <summary>
        /// Left null for team-level actions; rebounds and team fouls use that to update the team
        /// entry.
        /// </summary>
        public int? PlayerId { get; set; }
        public GameTime Time { get; set; }

        protected BoxScoreStatistic(int gameActionId, TeamIdDto teamId, GameTime time)
        {
            Id = gameActionId;
            TeamId = teamId;
            Time = time;
        }

        public abstract void Apply(Model.BoxScore boxScore);
    }
}
