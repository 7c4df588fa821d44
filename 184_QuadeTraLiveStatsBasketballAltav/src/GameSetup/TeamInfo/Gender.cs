/*
 * Defines three gender values with upper-case wire strings, and Unknown is 0, the default for an
 * unset field.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.TeamInfo
{
    [DataContract]
    public enum Gender
    {
        [EnumMember(Value = "UNKNOWN")]
        Unknown,

        [EnumMember(Value = "MALE")]
        Male,

        [EnumMember(Value = "FEMALE")]
        Female,
    }
}
