/*
 * Error categories. No EnumMember here sets a Value, so serialization uses the member name, for
 * example "SequenceMisaligned".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Models;

[DataContract]
public enum ErrorType
{
    [EnumMember]
    Forbidden,

    [EnumMember]
    NotFound,

    [EnumMember]
    SequenceMisaligned,

    [EnumMember]
    Validation,

    [EnumMember]
    DataMismatch,

    [EnumMember]
    NotFinalized,

    [EnumMember]
    Unknown,
}
