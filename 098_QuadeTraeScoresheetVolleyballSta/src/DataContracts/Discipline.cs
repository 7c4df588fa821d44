/*
 * Lists the volleyball disciplines, each serialized under the lower-case string in its EnumMember
 * value rather than under its member name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    [SuppressMessage("ReSharper", "UnusedMember.Global", Justification = "Required for potential deserialization but not set by current tests.")]
    public enum Discipline
    {
        [EnumMember(Value = "beach")]
        Beach,
        [EnumMember(Value = "snow")]
        Snow,
        [EnumMember(Value = "indoor")]
        Indoor
    }
}
