/*
 * Value object tying an optional player id to a required pitch location and playing position.
 * Equality covers all three values, including the player id that ChangePlayer can reassign.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Domain.Setup;

internal sealed class PlayerFormationLocation : ValueObjectBase
{
    public int? PlayerId { get; private set; }

    public Location Location { get; }

    public PlayingPosition Position { get; }

    public PlayerFormationLocation(int? playerId, Location location, PlayingPosition position)
    {
        // Location is required, while a null player id is accepted.
        Guard.ArgumentNotNull(location, nameof(location));

        PlayerId = playerId;
        Location = location;
        Position = position;
    }

    /// <summary>
    /// Changing the player alters an equality component, so this instance's equality with other
    /// locations changes after the call.
    /// </summary>
    public void ChangePlayer(int? playerId)
    {
        PlayerId = playerId;
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return PlayerId;
        yield return Location;
        yield return Position;
    }
}
