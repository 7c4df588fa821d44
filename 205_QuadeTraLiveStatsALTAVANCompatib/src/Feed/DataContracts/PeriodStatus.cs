using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents possible statuses of a period during a match.
    /// </summary>
    [DataContract]
    public enum PeriodStatus
    {
        /// <summary>
        /// Unspecified is the default. The named values run roughly from Pending through Started
        /// and Ended to Confirmed as a period progresses.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// The next period has not started just yet and it is awaiting for the referee to start it.
        /// </summary>
        [EnumMember(Value = "PENDING")]
        Pending,

        /// <summary>
        /// A period has begun.
        /// </summary>
        [EnumMember(Value = "STARTED")]
        Started,

        /// <summary>
        /// A period has ended.
        /// </summary>
        [EnumMember(Value = "ENDED")]
        Ended,

        /// <summary>
        /// A period has been confirmed as ended by the respective authorities.
        /// </summary>
        [EnumMember(Value = "CONFIRMED")]
        Confirmed,
    }
}
