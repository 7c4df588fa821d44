/*
 * Message status counted up from zero, so Sent is 0, Delivered is 1 and Seen is 2.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts;

[DataContract]
public enum MessageStatus
{
    [EnumMember]
    Sent = 0,
    [EnumMember]
    Delivered,
    [EnumMember]
    Seen
}
