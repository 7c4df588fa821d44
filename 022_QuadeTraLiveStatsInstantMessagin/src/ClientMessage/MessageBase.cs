/*
 * Root of every client message record: each concrete record supplies a fixed route string, and
 * each must be given a correlation id when it is constructed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;

[DataContract]
public abstract record MessageBase
{
    /// <summary>
    /// IsRequired makes the serializer treat a missing route as an error; each subclass returns its
    /// own Url constant.
    /// </summary>
    [DataMember(Name = "route", IsRequired = true)]
    public abstract string Route { get; }

    [DataMember(Name = "correlationId")]
    public required Guid CorrelationId { get; init; }
}
