/*
 * Serializable remote storage error categories; as the first member, Forbidden is also the enum's
 * default value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.RemoteStorage.Models;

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
    Unknown
}
