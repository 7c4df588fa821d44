/*
 * Age groups, read and written as the upper-case strings in each EnumMember Value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public enum AgeGroup
{
    [EnumMember(Value = "JUNIOR")]
    Junior,
    [EnumMember(Value = "SENIOR")]
    Senior,
    [EnumMember(Value = "MASTERS")]
    Masters
}
