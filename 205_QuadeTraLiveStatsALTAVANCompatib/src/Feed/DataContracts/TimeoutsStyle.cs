using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents the different frequency styles that a league can have regarding timeouts available per time interval.
    /// </summary>
    [DataContract]
    public enum TimeoutsStyle
    {
        /// <summary>
        /// Unspecified is the default when a league does not state how its timeouts reset.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// Half is consumed when requested or called at anytime. Reset at half-time.
        /// </summary>
        [EnumMember(Value = "HALF")]
        Half,

        /// <summary>
        /// Period is consumed when used but reset at the end of each period.
        /// </summary>
        [EnumMember(Value = "PERIOD")]
        Period,

        /// <summary>
        /// None are consumed when used. There may be an upper limit set leading some sports.
        /// </summary>
        [EnumMember(Value = "UNLIMITED")]
        Unlimited,
    }
}
