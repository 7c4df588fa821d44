/*
 * Lists the on-court roles a player may be given, each serialized as the upper-case string in its
 * EnumMember value, with Universal as value zero.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public enum PlayingPosition
    {
        [EnumMember(Value = "UNIVERSAL")]
        Universal,
        [EnumMember(Value = "LIBERO")]
        Libero,
        [EnumMember(Value = "OUTSIDEHITTER")]
        OutsideHitter,
        [EnumMember(Value = "OPPOSITE")]
        Opposite,
        [EnumMember(Value = "MIDDLEBLOCKER")]
        MiddleBlocker,
        [EnumMember(Value = "SETTER")]
        Setter
    }
}
