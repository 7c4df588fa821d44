/*
 * Serializable notification categories, six values serialized under their member names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Notifications.Models;

[DataContract]
public enum NotificationType
{
    [EnumMember]
    Information,

    [EnumMember]
    Notice,

    [EnumMember]
    Success,

    [EnumMember]
    Warning,

    [EnumMember]
    Error,

    [EnumMember]
    Alert

}
