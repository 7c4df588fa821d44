/*
 * Tells event streams apart from message streams in progress queries and status-change data.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Models;

[DataContract]
public enum RemoteDataType
{
    [EnumMember]
    Event,
    [EnumMember]
    Message
}
