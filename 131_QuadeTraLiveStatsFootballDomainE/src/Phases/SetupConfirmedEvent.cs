/*
 * Event confirming a fixture's setup, with an actual time that defaults to the event time.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases;

[DataContract]
public class SetupConfirmedEvent : Event
{
    /// <summary>
    /// Null until ActualTimeUtc is assigned, which triggers the fallback in the getter.
    /// </summary>
    private DateTime? _actualTimeUtc;

    public SetupConfirmedEvent()
    {
    }

    public SetupConfirmedEvent(string fixtureId, DateTime utcEventTime)
        : base(fixtureId, utcEventTime)
    {
    }

    /// <summary>
    /// Deserialized without actualTimeUtc, this returns UtcEventTime; once set, it returns the
    /// stored value.
    /// </summary>
    [DataMember(Name = "actualTimeUtc")]
    public DateTime ActualTimeUtc { get => _actualTimeUtc ?? UtcEventTime; set => _actualTimeUtc = value; }
}
