/*
 * Maps the roles of team staff to feed texts of the same spelling. Numbering starts at 1, so the
 * default value 0 names no member and has no EnumMember text.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum StaffType
    {
        [EnumMember(Value = "DOCTOR")]
        DOCTOR = 1,
        [EnumMember(Value = "PHYSIOTHERAPIST")]
        PHYSIOTHERAPIST = 2,
        [EnumMember(Value = "MANAGER")]
        MANAGER = 3,
        [EnumMember(Value = "COACH")]
        COACH = 4,
        [EnumMember(Value = "ASSISTANTCOACH1")]
        ASSISTANTCOACH1 = 5,
        [EnumMember(Value = "ASSISTANTCOACH2")]
        ASSISTANTCOACH2 = 6,
        [EnumMember(Value = "OTHER")]
        OTHER = 7
    }
}
