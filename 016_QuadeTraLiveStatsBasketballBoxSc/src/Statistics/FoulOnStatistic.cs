/*
 * Records a foul drawn by a player; Apply adds one to the fouls-on count of every entry that
 * FindEntries returns for the statistic's team and player.
 */
namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

internal class FoulOnStatistic : BoxScoreStatistic
{
    public FoulOnStatistic(int gameActionId, TeamIdDto teamId, long playerId, GameTime time)
        : base(gameActionId, teamId, time)
    {
        PlayerId = playerId;
    }

    public override void Apply(BoxScore boxScore)
    {
        boxScore
            .FindEntries(TeamId, PlayerId)
            .ForEach(e => e.FoulOnCount++);
    }
}
