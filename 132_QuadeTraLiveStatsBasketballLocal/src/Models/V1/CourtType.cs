/*
 * Court layouts whose wire values are the digit strings 1, 2 and 3, not names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public enum CourtType
{
    [EnumMember(Value = "1")]
    Fiba,
    [EnumMember(Value = "2")]
    AltavanOld,
    [EnumMember(Value = "3")]
    AltavanNew
}
