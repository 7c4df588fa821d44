/*
 * Region scopes from local to international, each carried as its upper-case EnumMember Value
 * string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public enum GeographicRegion
{
    [EnumMember(Value = "LOCAL")]
    Local,
    [EnumMember(Value = "STATE")]
    State,
    [EnumMember(Value = "NATIONAL")]
    National,
    [EnumMember(Value = "INTERNATIONAL")]
    International
}
