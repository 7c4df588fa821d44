/*
 * Tests game-detail helpers. A player's first name follows the names format and falls back from a
 * blank international name to the local name. A null player gives an empty name. A UTC time shown
 * in an offset zone becomes an Unspecified local time, and an out-of-range offset gives no zone
 * and leaves the time as it was.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.GameDetails.Extensions;
using Xunit;

namespace Basketball.Domain.Tests;

// The game details part: names in the chosen format and times shown in the game's time zone.
public class GameDetailsTests
{
    /// <summary>
    /// International format uses InternationalName when it has text. The whitespace-only " " falls
    /// back to Name, and Local format uses Name even when an international name is set.
    /// </summary>
    [Theory]
    [InlineData(NamesFormat.Local, "Jan", "Ivan")]
    [InlineData(NamesFormat.International, "Jan", "Jan")]
    [InlineData(NamesFormat.International, " ", "Ivan")]
    public void PlayerFirstNameFollowsTheFormatAndFallsBackToTheLocalName(NamesFormat format, string internationalName, string expected)
    {
        var player = new PlayerInfoDtoV2 { Name = "Ivan", InternationalName = internationalName };

        Assert.Equal(expected, player.GetFirstName(format));
    }

    [Fact]
    public void NoPlayerGivesAnEmptyName()
    {
        // Calls the extension on a null receiver; the result is the empty string, not an
        // exception.
        Assert.Equal(string.Empty, ((PlayerInfoDtoV2)null).GetLastName(NamesFormat.Local));
    }

    [Fact]
    public void UtcTimeIsShownInTheGameTimeZone()
    {
        var zone = TimeSpan.FromHours(2).ToTimeZoneInfo();
        var shown = new DateTime(2026, 5, 1, 18, 0, 0, DateTimeKind.Utc).SpecifyTimeZone(zone);

        // 18:00 UTC at +2 hours shows as 20:00. Kind is checked on the next line because DateTime
        // equality compares ticks, not Kind.
        Assert.Equal(new DateTime(2026, 5, 1, 20, 0, 0), shown);
        Assert.Equal(DateTimeKind.Unspecified, shown.Kind);
    }

    [Fact]
    public void AnOffsetBeyondFourteenHoursGivesNoZoneAndTheTimeStaysUtc()
    {
        var zone = TimeSpan.FromHours(15).ToTimeZoneInfo();
        var utc = new DateTime(2026, 5, 1, 18, 0, 0, DateTimeKind.Utc);

        // An offset of 15 hours is past the 14-hour limit, so no zone is built, and
        // SpecifyTimeZone with a null zone returns the value. DateTime equality ignores Kind, so
        // this assertion checks the time value only.
        Assert.Null(zone);
        Assert.Equal(utc, utc.SpecifyTimeZone(zone));
    }
}
