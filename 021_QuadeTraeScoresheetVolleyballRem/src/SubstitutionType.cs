using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Substitution types.
/// </summary>
[DataContract]
public enum SubstitutionType
{
    /// <summary>
    /// Regular substitution.
    /// </summary>
    [EnumMember(Value = "Regular")]
    Regular,

    /// <summary>
    /// Exceptional substitution.
    /// </summary>
    [EnumMember(Value = "Exceptional")]
    Exceptional,

    /// <summary>
    /// Libero substitution.
    /// </summary>
    [EnumMember(Value = "Libero")]
    Libero
}
