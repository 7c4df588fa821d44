/*
 * Serializes each court layout as a numeric string rather than its name. Unspecified is the
 * default zero member.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public enum CourtType
{
    [EnumMember(Value = "")]
    Unspecified,

    [EnumMember(Value = "1")]
    Fiba,
    [EnumMember(Value = "2")]
    AltavanOld,
    [EnumMember(Value = "3")]
    AltavanNew,
}
