/*
 * Competitor completion states; the last reads FORFEITAGAINST with no separator, matching the
 * single-word member name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public enum CompletionStatus
{
    [EnumMember(Value = "NOT_COMPLETE")]
    NotComplete,
    [EnumMember(Value = "COMPLETE")]
    Complete,
    [EnumMember(Value = "FORFEIT")]
    Forfeit,
    [EnumMember(Value = "FORFEITAGAINST")]
    Forfeitagainst
}
