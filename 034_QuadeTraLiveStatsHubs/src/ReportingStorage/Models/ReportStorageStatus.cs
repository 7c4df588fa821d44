using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ReportingStorage.Models;

/// <summary>
/// Underlying values follow declaration order, so append new states after Duplicate.
/// </summary>
[DataContract]
public enum ReportStorageStatus
{
    [DataMember]
    NotStarted,

    [DataMember]
    InProgress,

    [DataMember]
    Completed,

    [DataMember]
    Canceled,

    [DataMember]
    Failed,

    [DataMember]
    Duplicate
}
