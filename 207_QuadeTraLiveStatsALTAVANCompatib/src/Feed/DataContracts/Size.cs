/*
 * Maps four sizes to feed texts identical to their names; the default value 0 reads as T1.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum Size
    {
        [EnumMember(Value = "T1")]
        T1 = 0,
        [EnumMember(Value = "S1")]
        S1 = 1,
        [EnumMember(Value = "M1")]
        M1 = 2,
        [EnumMember(Value = "L1")]
        L1 = 3
    }
}
