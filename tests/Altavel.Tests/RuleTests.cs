using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Configuration.Environments;
using EnvironmentType = QuadeTra.LiveStats.Configuration.Environments.EnvironmentType;
using Xunit;

namespace Altavel.Tests;

public class RuleTests
{
    [Fact]
    public void MatchTimeCountsEveryEarlierPeriodAndWhatRanOfThisOne()
    {
        var rules = AltavelGame.Rules();

        Assert.Equal(TimeSpan.FromMinutes(26), new PeriodTime(3, false, TimeSpan.FromMinutes(4)).CalculateMatchTime(rules));
        Assert.Equal(TimeSpan.FromMinutes(49), new PeriodTime(2, true, TimeSpan.FromMinutes(1)).CalculateMatchTime(rules));
        Assert.Equal(TimeSpan.Zero, GameTime.GetMatchStartTime(rules).MatchTime);
    }

    [Fact]
    public void PeriodTimesOrderByPeriodThenByTheCountdownClock()
    {
        var early = new PeriodTime(1, false, TimeSpan.FromMinutes(8));
        var late = new PeriodTime(1, false, TimeSpan.FromMinutes(2));

        Assert.True(early < late);
        Assert.True(late < new PeriodTime(2, false, TimeSpan.FromMinutes(10)));
        Assert.True(new PeriodTime(4, false, TimeSpan.Zero) < new PeriodTime(1, true, TimeSpan.FromMinutes(5)));
        Assert.True(early == new PeriodTime(1, false, TimeSpan.FromMinutes(8)));
    }

    [Fact]
    public void OnlyTheTwoTeamsHaveAnOpponent()
    {
        Assert.Equal(TeamIdDto.Team2, TeamIdDto.Team1.Opponent());
        Assert.Equal(TeamIdDto.Team1, TeamIdDto.Team2.Opponent());
        Assert.Throws<ArgumentException>(() => TeamIdDto.Unspecified.Opponent());
    }

    [Fact]
    public void UatEnvironmentDefaultsToTheUatWarehouseHost()
    {
        var environment = LiveStatsEnvironment.CreateFactory()
            .CreateLiveStatsEnvironment(new EnvironmentDetails(EnvironmentType.Uat, DateTime.UtcNow), Path.GetTempPath());

        var reader = new DefaultEnvironmentConfigurationReader(environment);

        Assert.Equal("api.uat.wh.datahub.example/", reader.GetValueOrDefault("DataWareHouseRestServiceHost", ""));
        Assert.Equal("Altavel", environment.GetLeague());
    }
}
