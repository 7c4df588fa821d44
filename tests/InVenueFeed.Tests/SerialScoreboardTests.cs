using System.Text;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;
using Xunit;
using BbArenaSerial = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing.StatCrewSerialScoreboardContentBuilder;

namespace InVenueFeed.Tests;

/// <summary>The StatCrew serial scoreboard frames of the compatibility tool and their in-arena utility copies.</summary>
public class SerialScoreboardTests
{
    [Fact]
    public void BasketballFoulsRecord_KeepsItsWidthWithFewerThanFivePlayersOnCourt()
    {
        var game = new Game { Teams = new[] { BasketballTeam(HomeVisitor.Visitor, "Owls"), BasketballTeam(HomeVisitor.Home, "Hawks") } };

        var frame = new BbArenaSerial().BuildOutputContent(game);

        // The fouls record is the last one: STX, record, four checksum digits, ETX.
        var start = Array.LastIndexOf(frame, (byte)0x02) + 1;
        var record = Encoding.ASCII.GetString(frame, start, frame.Length - 5 - start);
        Assert.Equal('3', record[0]);
        Assert.Equal(1 + 10 * 8 + 2, record.Length);
        Assert.Equal("07002011", record.Substring(1, 8));
        Assert.Equal("07002011", record.Substring(41, 8));
    }

    private static Team BasketballTeam(HomeVisitor side, string name) => new()
    {
        TeamIndicator = side,
        Name = name,
        Totals = new Totals { Statistics = new Statistics() },
        Players = new[]
        {
            new Player { Pno = 1, Number = "7", Name = name + "son, Al", PlayerOnCourt = YesNo.Yes, Statistics = new Statistics { PersonalFouls = 2, TotalPoints = 11 } }
        }
    };
}
