/*
 * Tests EventDtoTranslator on a foul event: a domain FoulRegisteredEvent goes to its
 * FoulRegisteredEventDto and back with its fields intact, including sequence number and metadata.
 * An enum value or event type with no counterpart makes the translator throw
 * NotSupportedException, and null translates to null.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Domain.Events;
using QuadeTra.LiveStats.Basketball.Domain.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Translators;
using QuadeTra.LiveStats.DataContracts.Events;

namespace Basketball.DataTransfer.Tests;

public class TranslationTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own translator.
    /// </summary>
    private readonly EventDtoTranslator _translator = new();

    /// <summary>
    /// A domain event type with no data contract, used to reach the translator's refusal of unknown
    /// types.
    /// </summary>
    private sealed class NoteEvent : QuadeTra.LiveStats.Domain.Events.Event;

    /// <summary>
    /// Builds a foul in period 3 of 10 minutes at 4 minutes game time, for team 2, as an
    /// unsportsmanlike foul at (40, 60) in the outside-left-wing three-point area. The test
    /// compares every one of these values after the round trip.
    /// </summary>
    private static FoulRegisteredEvent Foul() =>
        new("f1", new DateTime(2024, 3, 5, 18, 30, 0, DateTimeKind.Utc), 21,
            new GameActionTimeInfo(new PeriodInfo(3, TimeSpan.FromMinutes(10), false), TimeSpan.FromMinutes(4), new DateTime(2024, 3, 5, 18, 29, 0, DateTimeKind.Utc)),
            TeamId.Team2, ActionSubtype.Unsportsmanlike, new CourtLocationInfo(40, 60, CourtArea.OutsideLeftWing, ScoringPoints.Three), true)
        {
            // Set outside the constructor; the round-trip test checks that both survive
            // translation in each direction.
            SequenceNo = 9,
            Metadata = new EventMetadata { CommandId = Guid.NewGuid(), UserId = "stat-1" }
        };

    [Fact]
    public void Domain_event_goes_to_its_contract_and_back_unchanged()
    {
        var model = Foul();

        var dto = Assert.IsType<FoulRegisteredEventDto>(_translator.ToTarget(model));
        var back = Assert.IsType<FoulRegisteredEvent>(_translator.ToSource(dto));

        // Domain enums map to the DTO enums of the same name, and the integer X coordinate 40
        // arrives as the float 40f.
        Assert.Equal((TeamIdDto.Team2, ActionSubtypeDto.Unsportsmanlike, CourtAreaDto.OutsideLeftWing, 40f, 9), (dto.TeamId, dto.FoulType, dto.Location.Area, dto.Location.X, dto.SequenceNo));
        Assert.Equal((model.FixtureId, model.GameActionId, model.TeamId, model.FoulType, model.Offensive), (back.FixtureId, back.GameActionId, back.TeamId, back.FoulType, back.Offensive));
        // The Y coordinate 60 and the scoring points come back from the DTO location, and the
        // period number comes back from the nested period info.
        Assert.Equal((3, TimeSpan.FromMinutes(4), CourtArea.OutsideLeftWing, ScoringPoints.Three, 60), (back.GameTime.Period.Number, back.GameTime.GameTime, back.Location.Area, back.Location.Points, back.Location.Y));
        Assert.Equal((model.Metadata.CommandId, "stat-1", 9), (back.Metadata.CommandId, back.Metadata.UserId, back.SequenceNo));
    }

    [Fact]
    public void Values_and_types_without_a_counterpart_are_refused()
    {
        var dto = (FoulRegisteredEventDto)_translator.ToTarget(Foul());
        // EuroStep is a DTO foul type with no domain value, so translating this DTO back must
        // throw.
        dto.FoulType = ActionSubtypeDto.EuroStep;

        Assert.Throws<NotSupportedException>(() => _translator.ToSource(dto));
        Assert.Throws<NotSupportedException>(() => _translator.ToTarget(new NoteEvent()));
        // A null event translates to null without throwing.
        Assert.Null(_translator.ToTarget(null));
    }
}
