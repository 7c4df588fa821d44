/*
 * Each theory runs the compatibility mapper and its in-arena utility copy on the same inputs with
 * the same assertions, chosen by inArenaUtility. The cases cover basketball box-score minutes,
 * volleyball play-by-play across sets and score sides, and the basketball status clock. The
 * helpers at the end build the smallest team, box-score and volleyball-team inputs that these
 * mappings read. The mappers fill the given output objects in place.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;
using Xunit;
using Bb = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed;
using BbArena = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Feed;
using Vb = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed;
using VbArena = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Feed;
using VbFeed = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts;
using VbMessages = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;
using VbOut = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts;

namespace InVenueFeed.Tests;

/// <summary>The feed mappers of the compatibility tool and their in-arena utility copies.</summary>
public class GameDataMapperTests
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BasketballBoxScore_BalancesMinutesOfAPlayerWithoutAnEntryForAPeriod(bool inArenaUtility)
    {
        // These team objects exist before mapping and are filled in place by both MapTeams calls.
        var teams = new[] { new Team { TeamNumber = 1 }, new Team { TeamNumber = 2 } };
        // Team 1 is marked as the home competitor; each team has one player, Pno 1.
        var teamsMessage = new TeamsMessage { Teams = new[] { BasketballTeam(1, "Hawks", 1), BasketballTeam(2, "Owls", 0) } };
        // The team has 5 minutes, its only player 4.4, all of them in period 1 and none in period 2.
        var boxScore = new BoxScoreMessage { Teams = new[] { BoxScoreTeam(1, 5, 4.4), BoxScoreTeam(2, 0, null) } };

        if (inArenaUtility)
        {
            // The teams message is mapped first, so player 1 exists before the box score sets his
            // minutes.
            BbArena.GameDataMapper.MapTeams(teamsMessage, teams);
            BbArena.GameDataMapper.MapTeams(boxScore, teams, 4);
        }
        else
        {
            Bb.GameDataMapper.MapTeams(teamsMessage, teams);
            Bb.GameDataMapper.MapTeams(boxScore, teams, 4);
        }

        var player = teams.Single(t => t.TeamNumber == 1).Players.Single(p => p.Pno == 1);
        // The player's 4.4 minutes come out as the team's 5, both in total and in period 1.
        Assert.Equal(5, player.Statistics.MinutesPlayed);
        Assert.Equal(5, player.StatsByPeriod[0].MinutesPlayed);
        // Period 2, where the player has no entry, is left null rather than given zero minutes.
        Assert.Null(player.StatsByPeriod[1]);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void VolleyballPlayByPlay_KeepsTheSetsPlaysWhenItsStarterLinesCannotBeBuilt(bool inArenaUtility)
    {
        // The players' set information reaches set 1 only, while set 2 is being played.
        var game = new VbOut.Game
        {
            Teams = new[] { VolleyballTeam(2, "Lions"), VolleyballTeam(1, "Tigers") },
            Plays = new VbOut.Plays { GameSet = new VbOut.GameSet[0] }
        };
        var message = new VbMessages.PlayByPlayMessage
        {
            Actions = new[]
            {
                new VbMessages.PlayByPlayAction { ActionNumber = 1, GameSet = 2, TeamNumber = 1, Pno = 1, ActionType = VbFeed.ActionType.SERVE, TimeActual = "2026-03-01 19:30:00" },
                new VbMessages.PlayByPlayAction { ActionNumber = 2, GameSet = 2, TeamNumber = 2, ActionType = VbFeed.ActionType.TIMEOUT, TimeActual = "2026-03-01 19:30:10" }
            }
        };

        if (inArenaUtility)
        {
            VbArena.GameDataMapper.MapPlays(message, game, 1, 2, new VbMessages.SetupMessageSettings());
        }
        else
        {
            Vb.GameDataMapper.MapPlays(message, game, 1, 2, new VbMessages.SetupMessageSettings());
        }

        // The set is kept even though the serve's starter lines cannot be built, and it is
        // numbered 2, after the actions' GameSet.
        var gameSet = Assert.Single(game.Plays.GameSet);
        Assert.Equal(2, gameSet.GameNumber);
        var play = Assert.Single(gameSet.Play);
        Assert.Equal("Timeout Lions", play.Text);
        // The timeout is numbered 1 although it is action 2, because the serve yields no play.
        Assert.Equal(1, play.Number);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void VolleyballPlayByPlay_GivesTheHomeTeamItsOwnScoreWhenTeamOneIsHome(bool inArenaUtility)
    {
        var game = new VbOut.Game
        {
            Teams = new[] { VolleyballTeam(2, "Lions"), VolleyballTeam(1, "Tigers") },
            Plays = new VbOut.Plays { GameSet = new VbOut.GameSet[0] }
        };
        var message = new VbMessages.PlayByPlayMessage
        {
            Actions = new[]
            {
                new VbMessages.PlayByPlayAction { ActionNumber = 1, GameSet = 2, TeamNumber = 1, Score1 = 1, Score2 = 0, ActionType = VbFeed.ActionType.POINT, SubType = VbFeed.ActionSubType.Sanction, TimeActual = "2026-03-01 19:30:00" }
            }
        };

        if (inArenaUtility)
        {
            VbArena.GameDataMapper.MapPlays(message, game, 1, 2, new VbMessages.SetupMessageSettings());
        }
        else
        {
            Vb.GameDataMapper.MapPlays(message, game, 1, 2, new VbMessages.SetupMessageSettings());
        }

        var play = Assert.Single(Assert.Single(game.Plays.GameSet).Play);
        // The scores arrive as strings: Score1 fills HomeScore and Score2 fills VisitorScore.
        Assert.Equal("1", play.HomeScore);
        Assert.Equal("0", play.VisitorScore);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BasketballStatus_KeepsTheSecondsOfAMinutesAndSecondsClock(bool inArenaUtility)
    {
        // The clock is given as minutes and seconds, 9 minutes 45 seconds.
        var message = new StatusMessage { Clock = "09:45", Period = new StatusMessagePeriod { PeriodNumber = 1 } };
        var status = new Status();

        if (inArenaUtility)
        {
            BbArena.GameDataMapper.MapStatus(message, status, 4);
        }
        else
        {
            Bb.GameDataMapper.MapStatus(message, status, 4);
        }

        // The clock is kept as "09:45", seconds included.
        Assert.Equal("09:45", status.GameClock);
    }

    /// <summary>
    /// The team code is the first three letters upper-cased, so a name shorter than three
    /// characters makes Substring throw.
    /// </summary>
    private static TeamsMessageTeam BasketballTeam(int number, string name, int home) => new()
    {
        TeamNumber = number,
        Detail = new TeamsMessageDetail { TeamName = name, TeamCode = name.Substring(0, 3).ToUpperInvariant(), IsHomeCompetitor = home },
        Players = new List<TeamsMessagePlayer> { new() { Pno = 1, FirstName = "Al", FamilyName = name + "son", ShirtNumber = "7" } }
    };

    /// <summary>
    /// A null playerMinutes gives a team with no player rows. Period 1 repeats the total team
    /// minutes and shares the same player array, while period 2 has empty team stats and no
    /// players.
    /// </summary>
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

    /// <summary>
    /// Each team has one player, Pno 1, with a single SetInformation entry that covers set 1 only.
    /// </summary>
    private static VbOut.Team VolleyballTeam(int number, string name) => new()
    {
        TeamNumber = number,
        TeamId = name.Substring(0, 3).ToUpperInvariant(),
        Name = name,
        Players = new[]
        {
            new VbOut.Player
            {
                // The player's name is built as the team name plus "son, Bo", for example
                // "Lionsson, Bo".
                Pno = 1, Number = "4", Name = name + "son, Bo",
                SetInformation = new[] { new VbMessages.SetInformation { Starter = true, Active = true, HasPlayed = true } }
            }
        }
    };
}
