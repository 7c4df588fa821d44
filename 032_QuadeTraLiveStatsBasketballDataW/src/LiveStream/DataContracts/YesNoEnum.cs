/*
 * Serializes yes and no as the strings "1" and "0", with Undefined as the default zero member.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public enum YesNoEnum
{
    [EnumMember(Value = "")]
    Undefined,

    [EnumMember(Value = "0")]
    No,
    [EnumMember(Value = "1")]
    Yes
}
