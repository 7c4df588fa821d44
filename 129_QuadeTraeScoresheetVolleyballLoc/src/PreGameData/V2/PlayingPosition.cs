/*
 * V2 playing positions, identical to V1; V2 Player holds this as nullable, so an unset position
 * stays null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

[DataContract]
public enum PlayingPosition
{
    [EnumMember(Value = "universal")]
    Universal,

    [EnumMember(Value = "libero")]
    Libero,

    [EnumMember(Value = "outsidehitter")]
    OutsideHitter,

    [EnumMember(Value = "opposite")]
    Opposite,

    [EnumMember(Value = "middleblocker")]
    MiddleBlocker,

    [EnumMember(Value = "setter")]
    Setter
}
