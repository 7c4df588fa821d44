/*
 * Abstract base for status messages that have no sequence number or aggregate id. Fixture and
 * source can change after construction, while correlation and event time cannot.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteData.Contracts;

[DataContract]
public abstract class StatusMessageDto
{
    /// <summary>
    /// Defaults to empty, so an unset id is never null.
    /// </summary>
    [DataMember]
    public string FixtureId { get; set; } = string.Empty;

    [DataMember]
    public string SourceId { get; set; } = string.Empty;

    [DataMember]
    public string CorrelationId { get; }

    [DataMember]
    public DateTime UtcEventTime { get; }


    protected StatusMessageDto(string correlationId, DateTime utcEventTime)
    {
        CorrelationId = correlationId;
        UtcEventTime = utcEventTime;
    }
}
