/*
 * Match types serialized as uppercase EnumMember text; for example, PreSeason is PRESEASON.
 * Unspecified is declared first, so it is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public enum MatchType
    {
        /// <summary>
        /// Unspecified match type.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "PRESEASON")]
        PreSeason,

        [EnumMember(Value = "REGULAR")]
        Regular,

        [EnumMember(Value = "FINALS")]
        Finals
    }
}
