/*
 * Maps HALF and PERIOD timeout style strings onto members for data-contract serialization;
 * Unspecified is member zero.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    [DataContract]
    public enum TimeoutsStyle
    {
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "HALF")]
        Half,

        [EnumMember(Value = "PERIOD")]
        Period
    }
}
