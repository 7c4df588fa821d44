/*
 * Competition gender values, each serialized as its uppercase EnumMember text. Unspecified is
 * declared first, so it is the zero default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public enum CompetitionGender
    {
        /// <summary>
        /// Unspecified gender.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "MALE")]
        Male,

        [EnumMember(Value = "FEMALE")]
        Female,

        [EnumMember(Value = "MIXED")]
        Mixed
    }
}
