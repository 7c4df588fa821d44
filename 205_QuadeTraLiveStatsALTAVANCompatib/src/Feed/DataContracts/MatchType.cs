using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents the possible types of a match.
    /// </summary>
    [DataContract]
    public enum MatchType
    {
        /// <summary>
        /// It is the de facto type that is used for all matches and so is used by SummaryFeed for all matches.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,
    
        /// <summary>
        /// Non scoring matches used to decide being awarded a listed lineup.
        /// </summary>
        [EnumMember(Value = "PRESEASON")]
        PreSeason,

        /// <summary>
        /// The main part of the competition or season, regared to the status of the winner of the league table.
        /// </summary>
        [EnumMember(Value = "REGULAR")]
        Regular,

        /// <summary>
        /// The playoff matches or any type of elimination round regarding to the status of the winner of the knock-outs.
        /// </summary>
        [EnumMember(Value = "FINALS")]
        Finals,
    }
}
