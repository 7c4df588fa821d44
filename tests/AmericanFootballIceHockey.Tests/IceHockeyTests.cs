/*
 * Checks ice hockey helpers and event contracts: the enum attribute readers and number
 * conversions, how a goal assists event is filled from a payload without settable fields or
 * through its obsolete ids, the JSON name of a penalty shot shooter, and where a delayed penalty
 * is placed. Each test builds its own input and calls the code directly, with no state shared
 * between tests.
 */
using System;
using Newtonsoft.Json;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Containers;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using Xunit;

namespace AmericanFootballIceHockey.Tests;

public class IceHockeyTests
{
    [Fact]
    public void Enum_attributes_are_read_and_missing_ones_give_empty()
    {
        // Each reader gives its own text for the same value: abbreviation, report string and live
        // stream qualifier.
        Assert.Equal("BO", FoulType.Boarding.AsAbbreviation());
        Assert.Equal("Boarding", FoulType.Boarding.AsReportString());
        Assert.Equal("boarding", FoulType.Boarding.AsLiveStreamQualifier());
        // An undefined value, or a value without that attribute, gives an empty string rather than
        // an exception.
        Assert.Equal(string.Empty, ((FoulType)9999).AsAbbreviation());
        Assert.Equal(string.Empty, TeamId.TeamOne.AsAbbreviation());
    }

    [Theory]
    [InlineData(PlayerPosition.LeftDefense, PlayerPosition.Defenseman)]
    [InlineData(PlayerPosition.AssistantCaptain, PlayerPosition.Defenseman)]
    [InlineData(PlayerPosition.Goalie, PlayerPosition.Goalie)]
    public void Defense_positions_fold_into_defenseman(PlayerPosition position, PlayerPosition expected)
    {
        // Left defense and assistant captain both fold into Defenseman, while goalie stays as it
        // is.
        Assert.Equal(expected, position.ToGenericPosition());
    }

    [Fact]
    public void Lineup_and_team_numbers_convert_and_refuse_unknown_values()
    {
        Assert.Equal(3, Lineup.Three.ToInt());
        // Undefined values throw instead of mapping to a number: lineup 7 gives
        // ArgumentOutOfRangeException, and team 5 below gives NotSupportedException.
        Assert.Throws<ArgumentOutOfRangeException>(() => ((Lineup)7).ToInt());
        // With two teams, the opposite of team two is team one, and team two's number is 2.
        Assert.Equal(TeamId.TeamOne, TeamId.TeamTwo.GetOppositeTeam());
        Assert.Equal(2, TeamId.TeamTwo.GetTeamNumber());
        Assert.Throws<NotSupportedException>(() => ((TeamId)5).GetTeamNumber());
    }

    [Fact]
    public void Old_goal_assists_event_is_read_as_set_fields()
    {
        var primary = Guid.NewGuid();
        // A payload written before the settable fields existed: only the plain ids are there.
        var json = $"{{\"fixtureId\":\"f\",\"sequenceNo\":1,\"utcEventTime\":\"\\/Date(0)\\/\",\"primaryAssistPlayerId\":\"{primary}\"}}";
        // The data contract JSON reader expects dates in the \/Date(ms)\/ form, here zero
        // milliseconds.
        var serializer = new DataContractJsonSerializer(typeof(GoalAssistsSetEvent));
        var @event = (GoalAssistsSetEvent)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json)));

        Assert.True(@event.SettableFieldPrimaryAssistPlayerId.IsSet);
        Assert.Equal(primary, @event.SettableFieldPrimaryAssistPlayerId.Value);
        // The secondary assist is absent from the payload yet still reads as set, with a null
        // value.
        Assert.True(@event.SettableFieldSecondaryAssistPlayerId.IsSet);
        Assert.Null(@event.SettableFieldSecondaryAssistPlayerId.Value);
    }

    [Fact]
    public void Goal_assists_event_filled_through_the_old_ids_keeps_the_second_assist()
    {
        Guid primary = Guid.NewGuid(), secondary = Guid.NewGuid();
#pragma warning disable CS0618 // the old ids are what this case fills
        // Both obsolete ids are set; the check is that setting them fills both settable fields,
        // the second included.
        var @event = new GoalAssistsSetEvent { PrimaryAssistPlayerId = primary, SecondaryAssistPlayerId = secondary };
#pragma warning restore CS0618

        Assert.Equal(primary, @event.SettableFieldPrimaryAssistPlayerId.Value);
        Assert.True(@event.SettableFieldSecondaryAssistPlayerId.IsSet);
        Assert.Equal(secondary, @event.SettableFieldSecondaryAssistPlayerId.Value);
    }

    [Fact]
    public void Penalty_shot_shooter_is_written_under_the_camel_case_name()
    {
        var shooter = Guid.NewGuid();

        // Default Newtonsoft settings, so the camelCase name playerId has to come from the event
        // type itself.
        var json = JsonConvert.SerializeObject(new PenaltyShotPlayerAssignedEvent(shooter));

        Assert.Contains($"\"playerId\":\"{shooter}\"", json);
    }

    [Fact]
    public void Delayed_penalty_is_placed_after_the_previous_action()
    {
        var previous = Guid.NewGuid();
        var @event = new DelayedPenaltyCalledEvent(Guid.NewGuid(), previous, TimeSpan.FromMinutes(5), TeamId.TeamOne);

        // The second constructor argument is the action that the delayed penalty is placed after.
        Assert.Equal(previous, @event.ActionRelativePosition.GameActionId);
        Assert.Equal(RelativeOrder.After, @event.ActionRelativePosition.Order);
    }
}
