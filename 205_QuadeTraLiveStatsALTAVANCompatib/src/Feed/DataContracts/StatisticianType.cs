using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents the different types that a statistican can be categorized as.
    /// </summary>
    [DataContract]
    public enum StatisticianType
    {
        /// <summary>
        /// Unspecified is the default when the statistician's role is not reported.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// This statistican type person inputs game events into a system using an input device.
        /// </summary>
        [EnumMember(Value = "OPERATOR")]
        Operator,

        /// <summary>
        /// This statistican type person is the main display and may receive communication amongst its peeers operating.
        /// </summary>
        [EnumMember(Value = "CALLER")]
        Caller,
    }
}
