/*
 * Whether names are given in local or international form, as strings; Local is 0 and the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum NamesFormat
{
    [EnumMember(Value = "local")]
    Local,

    [EnumMember(Value = "international")]
    International,
}
