/*
 * Competition gender, carried on the wire as MALE, FEMALE or MIXED rather than as member names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public enum CompetitionGender
{
    [EnumMember(Value = "MALE")]
    Male,
    [EnumMember(Value = "FEMALE")]
    Female,
    [EnumMember(Value = "MIXED")]
    Mixed
}
