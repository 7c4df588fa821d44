/*
 * Abstract base for sequenced messages, carrying fixture, source, sequence, aggregate, correlation
 * and event-time fields. The last three are fixed once constructed.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteData.Contracts;

[DataContract]
public abstract class MessageDto
{
    /// <summary>
    /// Defaults to empty, so an unset id is never null.
    /// </summary>
    [DataMember]
    public string FixtureId { get; set; } = string.Empty;

    [DataMember]
    public string SourceId { get; set; } = string.Empty;

    /// <summary>
    /// Left at zero unless a caller assigns it.
    /// </summary>
    [DataMember]
    public int SequenceNo { get; set; }

    [DataMember]
    public string AggregateId { get; }

    [DataMember]
    public string CorrelationId { get; }

    [DataMember]
    public DateTime UtcEventTime { get; }

    /// <summary>
    /// Only derived classes can call this.
    /// </summary>
    protected MessageDto(string aggregateId, string correlationId, DateTime utcEventTime)
    {
        AggregateId = aggregateId;
        CorrelationId = correlationId;
        UtcEventTime = utcEventTime;
    }
}
