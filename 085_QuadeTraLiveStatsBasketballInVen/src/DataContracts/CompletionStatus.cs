using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    /// <summary>
    /// Indicates whether the team has completed, not completed or forfeited the selection of their competition team in the <see cref="MatchInfoMessage"/>.
    /// </summary>
    [DataContract]
    public enum CompletionStatus
    {
        /// <summary>
        /// Unspecified completion status.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// Uppercase wire codes; Forfeit and ForfeitAgainst are separate values with their own
        /// strings.
        /// </summary>
        [EnumMember(Value = "NOT_COMPLETE")]
        NotComplete,

        [EnumMember(Value = "COMPLETE")]
        Complete,

        [EnumMember(Value = "FORFEIT")]
        Forfeit,

        [EnumMember(Value = "FORFEITAGAINST")]
        ForfeitAgainst
    }
}
