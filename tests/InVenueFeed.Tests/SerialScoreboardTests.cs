/*
 * Builds StatCrew serial frames straight from publishing Game models and checks the records
 * inside. The basketball test locates the last record in the byte frame and checks its fixed width
 * and its player slots. The volleyball theory runs the compatibility builder and the in-arena
 * builder on the same game and checks that both finish the frame and list every player's name.
 */
using System.Text;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;
using Xunit;
using BbArenaSerial = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing.StatCrewSerialScoreboardContentBuilder;
using VbArenaSerial = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing.StatCrewSerialScoreboardContentBuilder;
using VbMessages = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;
using VbOut = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts;
using VbSerial = QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.StatCrewSerialScoreboardContentBuilder;

namespace InVenueFeed.Tests;

/// <summary>The StatCrew serial scoreboard frames of the compatibility tool and their in-arena utility copies.</summary>
public class SerialScoreboardTests
{
    [Fact]
    public void BasketballFoulsRecord_KeepsItsWidthWithFewerThanFivePlayersOnCourt()
    {
        // Each team has only one player on court, fewer than the five slots the record has for it.
        var game = new Game { Teams = new[] { BasketballTeam(HomeVisitor.Visitor, "Owls"), BasketballTeam(HomeVisitor.Home, "Hawks") } };

        var frame = new BbArenaSerial().BuildOutputContent(game);

        // The fouls record is the last one: STX, record, four checksum digits, ETX.
        var start = Array.LastIndexOf(frame, (byte)0x02) + 1;
        // The length leaves out the four checksum digits and the closing ETX that follow the
        // record.
        var record = Encoding.ASCII.GetString(frame, start, frame.Length - 5 - start);
        Assert.Equal('3', record[0]);
        // A '3' record type, ten 8-character player slots (five per team) and two more characters
        // give 83; unused slots still count, so the width does not change.
        Assert.Equal(1 + 10 * 8 + 2, record.Length);
        // "07002011" is made from shirt number 7, 2 personal fouls and 11 points; offset 41 = 1 +
        // 5 × 8 is the first slot after the first team's five.
        Assert.Equal("07002011", record.Substring(1, 8));
        Assert.Equal("07002011", record.Substring(41, 8));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void VolleyballPlayersRecord_IsBuiltWhenAPlayerHasNoSetEntriesYet(bool inArenaUtility)
    {
        var game = new VbOut.Game
        {
            Status = new VbOut.Status { Game = 1 },
            Teams = new[] { VolleyballTeam(2, "Lions"), VolleyballTeam(1, "Tigers") }
        };

        // inArenaUtility selects which of the two builders produces the frame.
        var frame = Encoding.ASCII.GetString(inArenaUtility ? new VbArenaSerial().BuildOutputContent(game) : new VbSerial().BuildOutputContent(game));

        // Reaching the ETX shows the builder finished the frame even though Bo has no set entries.
        Assert.Equal('\u0003', frame[^1]);
        Assert.Contains("Lionsson, Al", frame);
        Assert.Contains("Lionsson, Bo", frame);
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

    /// <summary>
    /// Teams are given as number 2 then number 1; each has Al with one set entry and Bo with an
    /// empty set array.
    /// </summary>
    private static VbOut.Team VolleyballTeam(int number, string name) => new()
    {
        TeamNumber = number,
        TeamId = name.Substring(0, 3).ToUpperInvariant(),
        Name = name,
        Players = new[]
        {
            // Al is on court in set 1; Bo's set information exists but is still empty.
            new VbOut.Player { Pno = 1, Number = "4", Name = name + "son, Al", SetInformation = new[] { new VbMessages.SetInformation { Active = true, HasPlayed = true } } },
            new VbOut.Player { Pno = 2, Number = "9", Name = name + "son, Bo", SetInformation = new VbMessages.SetInformation[0] }
        }
    };
}
