/*
 * Foul-type schemes numbered 2025 and 2026 explicitly, so an unset value, 0, matches neither.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Services
{
    [DataContract]
    public enum FoulTypesVersion
    {
        [EnumMember]
        FoulTypes2025 = 2025,
        [EnumMember]
        FoulTypes2026 = 2026
    }
}
