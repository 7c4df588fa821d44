/*
 * Records a block and takes its time and parent id from the blocked field goal. Apply credits the
 * blocker's entries with BlocksCount and the shooter's entries on the opposing team with
 * BlocksRecievedCount.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal class BlockStatistic : ChildStatistic
    {
        public int BlockedPlayerId { get; set; }

        public BlockStatistic(int gameActionId, TeamIdDto teamId, int playerId, FieldGoalStatistic fieldGoal)
            : base(gameActionId, teamId, fieldGoal.Time, fieldGoal.Id)
        {
            PlayerId = playerId;
            // A field goal with no player yields 0 here.
            BlockedPlayerId = fieldGoal.PlayerId.GetValueOrDefault();
        }

        public override void Apply(Model.BoxScore boxScore)
        {
            boxScore.FindEntries(TeamId, PlayerId).ForEach(e => e.BlocksCount++);
            boxScore.FindEntries(TeamId.Opponent(), BlockedPlayerId).ForEach(e => e.BlocksRecievedCount++);
        }
    }
}
