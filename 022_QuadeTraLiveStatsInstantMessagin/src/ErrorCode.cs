/*
 * Error codes with explicit values: small numbers for missing fields, and 403 and 500, which match
 * the HTTP status codes of the same names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts;

[DataContract]
public enum ErrorCode
{
    [EnumMember]
    NoFixtureId = 1,
    [EnumMember]
    NoCorrelationId = 2,
    [EnumMember]
    Forbidden = 403,
    [EnumMember]
    InternalServerError = 500
}
