using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents possible types of period.
    /// </summary>
    [DataContract]
    public enum PeriodType
    {
        /// <summary>
        /// Unspecified is the default when a period type is not sent.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// A period is considered regular when it was on the schedule in the begnning.
        /// </summary>
        [EnumMember(Value = "REGULAR")]
        Regular,

        /// <summary>
        /// A period is considered overtime when added after the match has started.
        /// </summary>
        [EnumMember(Value = "OVERTIME")]
        Overtime,
    }
}
