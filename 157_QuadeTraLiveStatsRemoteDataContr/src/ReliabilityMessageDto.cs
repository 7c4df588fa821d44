/*
 * Reports whether the score or the clock is reliable. It builds on StatusMessageDto, so it also
 * carries fixture, source, correlation and event time, but no sequence number.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteData.Contracts.Reliability;

namespace QuadeTra.LiveStats.RemoteData.Contracts;

[DataContract]
public sealed class ReliabilityMessageDto : StatusMessageDto
{
    public ReliabilityMessageDto(ReliabilityType type, bool isReliable, string correlationId, DateTime utcEventTime)
        : base(correlationId, utcEventTime)
    {
        Type = type;
        IsReliable = isReliable;
    }

    /// <summary>
    /// Which of the two aspects IsReliable applies to.
    /// </summary>
    [DataMember]
    public ReliabilityType Type { get; set; }

    [DataMember]
    public bool IsReliable { get; set; }
}
