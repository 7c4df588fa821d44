/*
 * Maps a player's court role to feed texts of the same spelling. UNIVERSAL is the only member at
 * zero, so an unset role reads as UNIVERSAL. The other numbers run from 2 to 7.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum PlayerRole
    {
        [EnumMember(Value = "UNIVERSAL")]
        UNIVERSAL = 0,
        [EnumMember(Value = "LIBERO1")]
        LIBERO1 = 2,
        [EnumMember(Value = "LIBERO2")]
        LIBERO2 = 3,
        [EnumMember(Value = "OUTSIDE_HITTER")]
        OUTSIDE_HITTER = 4,
        [EnumMember(Value = "OPPOSITE")]
        OPPOSITE = 5,
        [EnumMember(Value = "MIDDLE_BLOCKER")]
        MIDDLE_BLOCKER = 6,
        [EnumMember(Value = "SETTER")]
        SETTER = 7
    }
}
