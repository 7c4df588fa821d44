/*
 * Maps each official's post to feed texts; there is no unset member, so the default value 0 reads
 * as REFEREE1.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum RefereeType
    {
        [EnumMember(Value = "REFEREE1")]
        REFEREE1 = 0,
        [EnumMember(Value = "REFEREE2")]
        REFEREE2 = 1,
        /// <summary>
        /// REFEREE3 is written and read as CHALLENGE_REFEREE, so its C# name and its feed text
        /// differ.
        /// </summary>
        [EnumMember(Value = "CHALLENGE_REFEREE")]
        REFEREE3 = 2,
        [EnumMember(Value = "TECHNICAL_DELEGATE")]
        TECHNICAL_DELEGATE = 3,
        [EnumMember(Value = "LINEJUDGE1")]
        LINEJUDGE1 = 4,
        [EnumMember(Value = "LINEJUDGE2")]
        LINEJUDGE2 = 5,
        [EnumMember(Value = "LINEJUDGE3")]
        LINEJUDGE3 = 6,
        [EnumMember(Value = "LINEJUDGE4")]
        LINEJUDGE4 = 7
    }
}
