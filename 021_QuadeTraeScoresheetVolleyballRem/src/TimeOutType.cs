using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Time-out types.
/// </summary>
[DataContract]
public enum TimeOutType
{
    /// <summary>
    /// Facultative time-out.
    /// </summary>
    [EnumMember(Value = "Facultative")]
    Facultative,

    /// <summary>
    /// Technical time-out.
    /// </summary>
    [EnumMember(Value = "Technical")]
    Technical,

    /// <summary>
    /// Medical time-out.
    /// </summary>
    [EnumMember(Value = "Medical")]
    Medical
}
