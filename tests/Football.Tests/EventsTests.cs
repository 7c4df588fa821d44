/*
 * Checks that football events and commands survive a DataContractSerializer round trip, as the
 * event store needs, and that TeamId.Opponent maps each team to the other. RoundTrip writes a
 * value to XML in memory and reads it straight back, so each assertion compares what was raised
 * with what a store would hand back.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Corners;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using Xunit;

namespace Football.Tests;

public class EventsTests
{
    /// <summary>
    /// The serializer is built for the declared type T, and the result is cast back to T, so a test
    /// gets the same contract type it passed in.
    /// </summary>
    private static T RoundTrip<T>(T value)
    {
        var serializer = new DataContractSerializer(typeof(T));
        using var stream = new MemoryStream();
        serializer.WriteObject(stream, value);
        // Rewinds the stream; without it ReadObject would start at the end of the written XML and
        // fail.
        stream.Position = 0;
        return (T)serializer.ReadObject(stream);
    }

    [Fact]
    public void Inserted_corner_keeps_its_place_in_the_log_and_its_game_time_through_the_event_store()
    {
        var raised = new CornerInsertedEvent("F1", DateTime.UtcNow, 7, DateTime.UtcNow,
            new GameTime(new Phase(2, PhaseType.Regular), TimeSpan.FromMinutes(61)), TimeSpan.FromMinutes(62),
            new Location(0, 100), TeamId.TeamTwo, new Location(100, 0), new GameActionRelativePosition(5, RelativeOrder.After));

        var stored = RoundTrip(raised);

        Assert.Equal(("F1", 7, 2, TimeSpan.FromMinutes(61)), (stored.FixtureId, stored.GameActionId, stored.GameTime.Phase.Number, stored.GameTime.Time));
        Assert.Equal((5, RelativeOrder.After), (stored.GameActionRelativePosition.GameActionId, stored.GameActionRelativePosition.Order));
        Assert.Equal((100, 0, TeamId.TeamTwo), (stored.PitchLocation.X, stored.PitchLocation.Y, stored.TeamId));
    }

    [Theory]
    [InlineData(TeamId.TeamOne, TeamId.TeamTwo)]
    [InlineData(TeamId.TeamTwo, TeamId.TeamOne)]
    [InlineData(TeamId.None, TeamId.None)]
    public void Opponent_is_the_other_team_and_none_stays_none(TeamId team, TeamId opponent) =>
        Assert.Equal(opponent, team.Opponent());

    [Fact]
    public void Opponent_of_an_undeclared_team_value_throws() =>
        Assert.Throws<ArgumentOutOfRangeException>(() => ((TeamId)7).Opponent());

    [Fact]
    public void Command_without_a_required_member_is_refused_when_read()
    {
        var command = new RecoverPlayerFromInjuryCommand { PlayerId = 9, TeamId = TeamId.TeamOne };
        // The intact command reads back, so the failure below can only come from the removed
        // element.
        Assert.Equal(9, RoundTrip(command).PlayerId);

        var serializer = new DataContractSerializer(typeof(RecoverPlayerFromInjuryCommand));
        using var stream = new MemoryStream();
        serializer.WriteObject(stream, command);
        var xml = System.Text.Encoding.UTF8.GetString(stream.ToArray());
        // The lazy match removes just the teamId element and its value, leaving the rest of the
        // XML as written.
        var withoutTeam = System.Text.RegularExpressions.Regex.Replace(xml, "<teamId>.*?</teamId>", "");
        using var broken = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(withoutTeam));
        // The test expects a missing teamId to make reading throw, so TeamId counts as a required
        // member of the command.
        Assert.Throws<SerializationException>(() => serializer.ReadObject(broken));
    }
}
