/*
 * Person gender; Unknown is value zero, so an unset Gender field defaults to it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public enum Gender
{
    [EnumMember(Value = "UNKNOWN")]
    Unknown,
    [EnumMember(Value = "MALE")]
    Male,
    [EnumMember(Value = "FEMALE")]
    Female
}
