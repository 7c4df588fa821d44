/*
 * A box-score statistic tied to another game action, whose parent id lets the owner find, detach
 * or move it with that parent.
 */
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics
{
    internal abstract class ChildStatistic : BoxScoreStatistic
    {
        public int ParentId { get; }

        protected ChildStatistic(int gameActionId, TeamIdDto teamId, Aggregators.Common.GameTime time, int parentId)
            : base(gameActionId, teamId, time)
        {
            ParentId = parentId;
        }
    }
}
