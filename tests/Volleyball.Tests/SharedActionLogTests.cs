using Autofac;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;
using Xunit;

namespace Volleyball.Tests;

[Collection(nameof(GameRuleset))]
public class SharedActionLogTests
{
    private readonly RecordedSet _set = new();

    [Fact]
    public void The_point_of_a_closed_rally_is_found_by_the_rally_id()
    {
        var rallyId = _set.Rally(TeamId.TeamOne, 11, TeamId.TeamTwo);

        var log = _set.Open(_ => { }).Resolve<SharedActionAggregator>().GetSharedValue(ScoresheetFixture.FixtureId).ActionLog;

        var point = log.GetPointByRallyId(rallyId);
        Assert.NotNull(point);
        Assert.Same(log.GetGameAction<RallyAction>(rallyId).Point, point);
        Assert.Equal(TeamId.TeamTwo, point.WinnerTeamId);
    }
}
