/*
 * Maps the left and right side strings onto members for data-contract serialization; Unspecified
 * is member zero.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    [DataContract]
    public enum ActionSide
    {
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "left")]
        Left,

        [EnumMember(Value = "right")]
        Right        
    }
}
