/*
 * Base for statistics that belong to another action. ParentId holds that action's id, such as the
 * shot behind an assist, rebound or block.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal abstract class ChildStatistic : BoxScoreStatistic
    {
        public int ParentId { get; }

        protected ChildStatistic(int gameActionId, TeamIdDto teamId, GameTime time, int parentId)
            : base(gameActionId, teamId, time)
        {
            ParentId = parentId;
        }
    }
}
