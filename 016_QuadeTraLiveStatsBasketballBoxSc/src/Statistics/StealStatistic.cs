/*
 * Records a steal by adding one to StealsCount on each entry that FindEntries returns for the
 * steal's team and player.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

internal class StealStatistic : BoxScoreStatistic
{
    public StealStatistic(int gameActionId, TeamIdDto teamId, long playerId, GameTime time)
        : base(gameActionId, teamId, time)
    {
        PlayerId = playerId;
    }

    public override void Apply(Model.BoxScore boxScore)
    {
        boxScore.FindEntries(TeamId, PlayerId).ForEach(e => e.StealsCount++);
    }
}
