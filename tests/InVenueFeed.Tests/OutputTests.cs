/*
 * Tests that the basketball and volleyball aggregators turn feed messages into published XML and
 * StatCrew serial output. FeedStub is passed as both the feed client and the message retriever,
 * and its Receive raises MessageReceived synchronously, so any output is already in PublishingStub
 * when Receive returns. The assertions then look for attribute values and frame bytes derived from
 * the messages.
 */
using System.Text;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using Xunit;
using Vb = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball;
using VbFeed = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;

namespace InVenueFeed.Tests;

public class OutputTests
{
    [Fact]
    public void BasketballAggregator_PublishesXmlAndSerialFromFeedMessages()
    {
        var feed = new FeedStub();
        var publishing = new PublishingStub();
        // The aggregator is reached only through the feed stub's events, so the constructed object
        // is discarded.
        _ = new BasketballAggregator(feed, feed, publishing, new FileNameDecorator("bbgame"),
            new OutputContentBuilderProvider(), new ApplicationInformationStub());
        // Start raises ConnectedToFeed before any message is sent.
        feed.Start();

        feed.Receive(new StatusMessage
        {
            Clock = "04:31:00", ClockRunning = 1, Status = MatchStatus.InProgress,
            Period = new StatusMessagePeriod { PeriodNumber = 3, PeriodType = PeriodType.Regular },
            Scores = new[] { new TeamScore { TeamNumber = 1, Score = 51 }, new TeamScore { TeamNumber = 2, Score = 47 } }
        });
        Assert.Null(publishing.Published); // nothing goes out before the teams are known

        // Once the teams arrive, the status already received is published together with them.
        feed.Receive(new TeamsMessage { Teams = new[] { BasketballTeam(1, "Hawks", 1), BasketballTeam(2, "Owls", 0) } });

        var xml = Encoding.UTF8.GetString(publishing.Published[OutputFormat.Xml]);
        var serial = publishing.Published[OutputFormat.Serial];
        Assert.Equal("bbgame.xml", publishing.XmlFileName);
        Assert.Contains("name=\"Hawks\"", xml);
        Assert.Contains("name=\"Owls\"", xml);
        // The feed clock "04:31:00" is written as "04:31", minutes and seconds only.
        Assert.Contains("clock=\"04:31\"", xml);
        Assert.Contains("period=\"3\"", xml);
        // The serial output is framed by STX (0x02) at the start and ETX (0x03) at the end.
        Assert.Equal(0x02, serial[0]);
        Assert.Equal(0x03, serial[^1]);
    }

    [Fact]
    public void VolleyballAggregator_PublishesXmlAndSerialFromFeedMessages()
    {
        var feed = new FeedStub();
        var publishing = new PublishingStub();
        _ = new Vb.VolleyballAggregator(feed, feed, publishing, new FileNameDecorator("vbgame"),
            new Vb.Publishing.OutputContentBuilderProvider(), new ApplicationInformationStub());
        feed.Start();

        // Here teams come before status, the opposite of the basketball test.
        feed.Receive(new VbFeed.TeamsMessage { Teams = new[] { VolleyballTeam(1, "Tigers", 1), VolleyballTeam(2, "Lions", 0) } });
        feed.Receive(new VbFeed.StatusMessage
        {
            Status = Vb.Feed.DataContracts.MatchStatus.InProgress, Possession = 2,
            GameSet = new VbFeed.StatusMessageGameSet { GameSet = 2 },
            Scores = new[] { new VbFeed.Score { TeamNumber = 1, SetWon = 1, SetPoints = 12 }, new VbFeed.Score { TeamNumber = 2, SetWon = 0, SetPoints = 9 } }
        });

        var xml = Encoding.UTF8.GetString(publishing.Published[OutputFormat.Xml]);
        var serial = publishing.Published[OutputFormat.Serial];
        Assert.Contains("name=\"Tigers\"", xml);
        Assert.Contains("name=\"Lions\"", xml);
        // Tigers are home (IsHomeCompetitor 1), so hscore is their SetWon of 1 and hpoints their
        // 12 set points, while vpoints is Lions' 9.
        Assert.Contains("hscore=\"1\"", xml);
        Assert.Contains("hpoints=\"12\"", xml);
        Assert.Contains("vpoints=\"9\"", xml);
        // "12-3,5-1" is the 12–3 competition record and the 5–1 conference record that
        // VolleyballTeam gives both teams.
        Assert.Contains("\"12-3,5-1\"", xml);
        Assert.NotEmpty(serial);
    }

    /// <summary>
    /// TeamCode is the first three letters of the name in upper case, so "Tigers" gives "TIG"; a
    /// name shorter than three letters would make Substring throw.
    /// </summary>
    private static VbFeed.TeamsMessageTeam VolleyballTeam(int number, string name, int home) => new()
    {
        TeamNumber = number,
        Detail = new VbFeed.TeamsMessageDetail { TeamName = name, TeamCode = name.Substring(0, 3).ToUpperInvariant(), IsHomeCompetitor = home },
        CompetitionStatistics = new() { Wins = 12, Losses = 3 },
        ConferenceStatistics = new() { Wins = 5, Losses = 1 },
        Players = new List<VbFeed.TeamsMessagePlayer> { new() { Pno = 1, FirstName = "Bo", FamilyName = name + "son", ShirtNumber = "4" } }
    };

    /// <summary>
    /// Each basketball team gets one player who is both a starter and on court, with family name
    /// built as name + "son".
    /// </summary>
    private static TeamsMessageTeam BasketballTeam(int number, string name, int home) => new()
    {
        TeamNumber = number,
        Detail = new TeamsMessageDetail { TeamName = name, TeamCode = name.Substring(0, 3).ToUpperInvariant(), IsHomeCompetitor = home },
        Players = new List<TeamsMessagePlayer>
        {
            new() { Pno = 1, FirstName = "Al", FamilyName = name + "son", ShirtNumber = "7", IsStarter = 1, IsOnCourt = 1 }
        }
    };
}
