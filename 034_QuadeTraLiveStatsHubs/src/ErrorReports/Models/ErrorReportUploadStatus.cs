/*
 * Serializable status of an error report upload with four states.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ErrorReports.Models;

[DataContract]
public enum ErrorReportUploadStatus
{
    [DataMember]
    InProgress, 

    [DataMember]
    Completed,

    [DataMember]
    Canceled,

    [DataMember]
    Failed
}
