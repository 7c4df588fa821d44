using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents the possible statuses that a competitor (team) in a match can be in. 
    /// </summary>
    [DataContract]
    public enum CompletionStatus
    {
        /// <summary>
        /// Unspecified is the default when a competitor status is absent. It is not the same as
        /// NotComplete.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// A competitor who has not completed a game, round or stage.
        /// </summary>
        [EnumMember(Value = "NOT_COMPLETE")]
        NotComplete,

        /// <summary>
        /// A competitor who has completed a game, round or stage.
        /// </summary>
        [EnumMember(Value = "COMPLETE")]
        Complete,

        /// <summary>
        /// A competitor who has forfeited a game, round or stage.
        /// </summary>
        [EnumMember(Value = "FORFEIT")]
        Forfeit,

        /// <summary>
        ///  A competitor who has not completed a game, round or stage as a result of the opposite team forfeiting.
        /// </summary>
        [EnumMember(Value = "FORFEITAGAINST")]
        Forfeitagainst,
    }
}
