/*
 * Round-trips American football events through the contracts' JSON DtoSerializer. It checks that
 * an event's aggregate type and player-or-team value survive the trip, and that injured players
 * read back compare by value.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Injury;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.DataContracts;
using Xunit;

namespace AmericanFootballIceHockey.Tests;

public class AmericanFootballEventsTests
{
    // Events travel as JSON through the contracts' DtoSerializer.
    private static readonly DtoSerializer Serializer = DtoSerializer.New();

    /// <summary>
    /// Serializes and immediately deserializes a copy; T must be a reference type.
    /// </summary>
    private static T RoundTrip<T>(T value) where T : class => Serializer.Deserialize<T>(Serializer.Serialize(value));

    [Fact]
    public void Stored_event_keeps_its_aggregate_type_and_player_on_the_wire()
    {
        var @event = new PlayerOrTeamAssignedEvent(new PlayerOrTeam(7)) { FixtureId = "f1", AggregateId = Guid.NewGuid() };
        // The aggregate type is set from a Type and must come back as the same Type.
        @event.SetAggregateType(typeof(AmericanFootballEventsTests));

        var read = RoundTrip(@event);

        Assert.Equal(typeof(AmericanFootballEventsTests), read.GetAggregateType());
        Assert.True(read.PlayerOrTeam.IsPlayer());
        Assert.Equal(7, read.PlayerOrTeam.GetPlayerValue());
        // A PlayerOrTeam built with no player is not a player.
        Assert.False(new PlayerOrTeam(null, true).IsPlayer());
    }

    [Fact]
    public void Removed_injured_player_read_from_the_wire_takes_out_the_added_one()
    {
        // The action log keeps the added players in a list and removes the event's copy from it.
        var injuryId = Guid.NewGuid();
        var added = RoundTrip(new InjuredPlayerAddedEvent(injuryId, new InjuredPlayer(TeamId.TeamTwo, 23)));
        var removed = RoundTrip(new InjuredPlayerRemovedEvent(injuryId, new InjuredPlayer(TeamId.TeamTwo, 23)));
        var injuredPlayers = new List<InjuredPlayer> { added.InjuredPlayer };

        // A player with the same number but a different team does not match, so the list keeps its
        // entry.
        Assert.False(injuredPlayers.Remove(new InjuredPlayer(TeamId.TeamOne, 23)));
        // The deserialized removed copy equals the separately deserialized added one, so Remove
        // finds it even though they are different instances.
        Assert.True(injuredPlayers.Remove(removed.InjuredPlayer));
        Assert.Empty(injuredPlayers);
    }
}
