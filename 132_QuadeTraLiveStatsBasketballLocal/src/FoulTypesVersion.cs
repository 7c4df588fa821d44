using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage;

/// <summary>
/// Defines named constants which represent the available FoulTypes report versions.
/// </summary>
[DataContract]
public enum FoulTypesVersion
{
    /// <summary>
    /// Represents the 2025 FoulTypes report version.
    /// </summary>
    [EnumMember]
    FoulTypes2025 = 2025,

    /// <summary>
    /// Represents the 2026 FoulTypes report version.
    /// </summary>
    [EnumMember]
    FoulTypes2026 = 2026,
}
