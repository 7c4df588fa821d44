/*
 * Lists the competition genders, each written on the wire as the upper-case string in its
 * EnumMember value; Competition holds it as nullable.
 */
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    [SuppressMessage("ReSharper", "UnusedMember.Global", Justification = "Required for potential deserialization but not set by current tests.")]
    public enum Gender
    {
        [EnumMember(Value = "MALE")]
        Male,
        [EnumMember(Value = "FEMALE")]
        Female,
        [EnumMember(Value = "MIXED")]
        Mixed
    }
}
