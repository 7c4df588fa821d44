/*
 * Records a block by a player against an opposing field goal, takes its time from that shot, and
 * credits both sides when applied.
 */
namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

internal class BlockStatistic : BoxScoreStatistic
{
    public long BlockedPlayerId { get; set; }

    public BlockStatistic(int gameActionId, TeamIdDto teamId, long playerId, FieldGoalStatistic fieldGoal)
        : base(gameActionId, teamId, fieldGoal.Time)
    {
        PlayerId = playerId;
        // A field goal without a shooter gives 0 here.
        BlockedPlayerId = fieldGoal.PlayerId!.GetValueOrDefault();
    }

    public override void Apply(BoxScore boxScore)
    {
        boxScore
            .FindEntries(TeamId, PlayerId)
            .ForEach(e => e.BlocksCount++);

        // The blocked shooter belongs to the other team, so the blocks-received count is updated
        // on the opponent's entries.
        boxScore
            .FindEntries(TeamId.Opponent(), BlockedPlayerId)
            .ForEach(e => e.BlocksReceivedCount++);
    }
}
