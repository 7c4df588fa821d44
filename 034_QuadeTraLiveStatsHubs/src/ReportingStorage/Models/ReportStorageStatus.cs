/*
 * Serializable report storage states; NotStarted is first and so is the enum's default value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ReportingStorage.Models;

[DataContract]
public enum ReportStorageStatus
{
    [EnumMember]
    NotStarted,

    [EnumMember]
    InProgress,

    [EnumMember]
    Completed,

    [EnumMember]
    Canceled,

    [EnumMember]
    Failed,

    [EnumMember]
    Duplicate
}
