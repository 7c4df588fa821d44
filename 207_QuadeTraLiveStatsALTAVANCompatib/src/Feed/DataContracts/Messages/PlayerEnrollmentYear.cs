/*
 * Maps a player's school year to feed texts; it has no unset member, so the default value 0 reads
 * as Freshman.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    [DataContract]
    public enum PlayerEnrollmentYear
    {
        [EnumMember(Value = "FRESHMAN")]
        Freshman = 0,
        [EnumMember(Value = "SOPHOMORE")]
        Sophomore = 1,
        [EnumMember(Value = "JUNIOR")]
        Junior = 2,
        [EnumMember(Value = "SENIOR")]
        Senior = 3
    }
}
