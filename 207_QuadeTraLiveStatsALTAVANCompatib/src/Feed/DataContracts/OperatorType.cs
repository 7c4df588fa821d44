/*
 * Maps the role of a person operating scoring or statistics to feed texts; zero means unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum OperatorType
    {
        [EnumMember(Value = "")]
        Unspecified = 0,
        /// <summary>
        /// The text for SCORER is written Scorer in mixed case, and it is matched exactly as given
        /// here.
        /// </summary>
        [EnumMember(Value = "Scorer")]
        SCORER = 1,
        [EnumMember(Value = "SCORERASSISTANT")]
        SCORERASSISTANT = 2,
        [EnumMember(Value = "VIDEOCHALLENGE")]
        VIDEOCHALLENGE = 3,
        [EnumMember(Value = "STAT_OPERATOR")]
        STAT_OPERATOR = 4,
        [EnumMember(Value = "STAT_CALLER")]
        STAT_CALLER = 5
    }
}
