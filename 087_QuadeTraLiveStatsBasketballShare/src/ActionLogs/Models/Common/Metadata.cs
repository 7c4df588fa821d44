/*
 * Records the timestamps in an action's lifecycle. The creation time is fixed at construction, and
 * the optional update, edit, insert, delete and confirm times are set afterwards. The factories
 * take the creation time from an event's UtcEventTime or from a given UTC value. The inserted and
 * confirmed variants also write that same event time into InsertedUtc or ConfirmedUtc.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;

[DataContract]
public sealed class Metadata
{
    private Metadata(DateTime createdUtc)
    {
        CreatedUtc = createdUtc;
    }

    [DataMember]
    public DateTime CreatedUtc { get; }

    [DataMember]
    public DateTime? UpdatedUtc { get; set; }

    [DataMember]
    public DateTime? EditedUtc { get; set; }

    [DataMember]
    public DateTime? InsertedUtc { get; set; }

    [DataMember]
    public DateTime? DeletedUtc { get; set; }

    [DataMember]
    public DateTime? ConfirmedUtc { get; set; }

    public static Metadata FromInsertedEvent(Event @event)
    {
        var metadata = FromRegisteredEvent(@event);
        metadata.InsertedUtc = @event.UtcEventTime;
        return metadata;
    }

    public static Metadata FromConfirmedEvent(Event @event)
    {
        var metadata = FromRegisteredEvent(@event);
        metadata.ConfirmedUtc = @event.UtcEventTime;
        return metadata;
    }

    public static Metadata FromRegisteredEvent(Event @event) => new(@event.UtcEventTime);

    public static Metadata FromRegisteredUtc(DateTime utcDateTime) => new(utcDateTime);
}
