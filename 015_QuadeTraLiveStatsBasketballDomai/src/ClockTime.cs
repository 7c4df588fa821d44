using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain;

/// <summary>
/// The game time of an event along with the latest actual UTC time when that time was known.
/// In live game mode, the event time will be some value as recorded by the scorebug clock.
/// At a later time the game time may be referenced in a repeat or rebroadcast situation
/// where the scorebug clock is not available. Future references will use `GameTime` as
/// a proxy for the scorebug clock.
/// </summary>
internal sealed class ClockTime : ValueObjectBase
{
    /// <summary>
    /// Null when no game time was known for the event.
    /// </summary>
    public TimeSpan? GameTime { get; }
    public DateTime ActualTimeUtc { get; }

    public ClockTime(TimeSpan? gameTime, DateTime actualTimeUtc)
    {
        GameTime = gameTime;
        ActualTimeUtc = actualTimeUtc;
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        // A null game time adds nothing, so such a value is compared on ActualTimeUtc alone.
        if (GameTime.HasValue)
        {
            yield return GameTime.Value;
        }

        yield return ActualTimeUtc;
    }
}
