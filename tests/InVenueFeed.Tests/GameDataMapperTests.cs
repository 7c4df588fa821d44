using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;
using Xunit;
using Bb = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed;
using BbArena = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Feed;

namespace InVenueFeed.Tests;

/// <summary>The feed mappers of the compatibility tool and their in-arena utility copies.</summary>
public class GameDataMapperTests
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BasketballBoxScore_BalancesMinutesOfAPlayerWithoutAnEntryForAPeriod(bool inArenaUtility)
    {
        var teams = new[] { new Team { TeamNumber = 1 }, new Team { TeamNumber = 2 } };
        var teamsMessage = new TeamsMessage { Teams = new[] { BasketballTeam(1, "Hawks", 1), BasketballTeam(2, "Owls", 0) } };
        // The team has 5 minutes, its only player 4.4, all of them in period 1 and none in period 2.
        var boxScore = new BoxScoreMessage { Teams = new[] { BoxScoreTeam(1, 5, 4.4), BoxScoreTeam(2, 0, null) } };

        if (inArenaUtility)
        {
            BbArena.GameDataMapper.MapTeams(teamsMessage, teams);
            BbArena.GameDataMapper.MapTeams(boxScore, teams, 4);
        }
        else
        {
            Bb.GameDataMapper.MapTeams(teamsMessage, teams);
            Bb.GameDataMapper.MapTeams(boxScore, teams, 4);
        }

        var player = teams.Single(t => t.TeamNumber == 1).Players.Single(p => p.Pno == 1);
        Assert.Equal(5, player.Statistics.MinutesPlayed);
        Assert.Equal(5, player.StatsByPeriod[0].MinutesPlayed);
        Assert.Null(player.StatsByPeriod[1]);
    }

    private static TeamsMessageTeam BasketballTeam(int number, string name, int home) => new()
    {
        TeamNumber = number,
        Detail = new TeamsMessageDetail { TeamName = name, TeamCode = name.Substring(0, 3).ToUpperInvariant(), IsHomeCompetitor = home },
        Players = new List<TeamsMessagePlayer> { new() { Pno = 1, FirstName = "Al", FamilyName = name + "son", ShirtNumber = "7" } }
    };

    private static BoxScoreMessageTeam BoxScoreTeam(int number, double teamMinutes, double? playerMinutes)
    {
        var players = playerMinutes.HasValue
            ? new[] { new BoxScoreMessagePlayerStats { Pno = 1, Minutes = playerMinutes.Value } }
            : new BoxScoreMessagePlayerStats[0];
        return new BoxScoreMessageTeam
        {
            TeamNumber = number,
            Total = new BoxScoreMessageTotal { Team = new BoxScoreMessageTeamStats { Minutes = teamMinutes }, Players = players },
            Periods = new[]
            {
                new PeriodBoxScore { PeriodNumber = 1, PeriodType = PeriodType.Regular, Team = new BoxScoreMessageTeamStats { Minutes = teamMinutes }, Players = players },
                new PeriodBoxScore { PeriodNumber = 2, PeriodType = PeriodType.Regular, Team = new BoxScoreMessageTeamStats(), Players = new BoxScoreMessagePlayerStats[0] }
            }
        };
    }
}
