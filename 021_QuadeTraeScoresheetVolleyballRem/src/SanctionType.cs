using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Sanction types.
/// </summary>
[DataContract]
public enum SanctionType
{
    /// <summary>
    /// Improper request.
    /// </summary>
    [EnumMember(Value = "ImproperRequest")]
    ImproperRequest,

    /// <summary>
    /// Delay warning.
    /// </summary>
    [EnumMember(Value = "DelayWarning")]
    DelayWarning,

    /// <summary>
    /// Delay sanction.
    /// </summary>
    [EnumMember(Value = "DelaySanction")]
    DelaySanction,

    /// <summary>
    /// Warning.
    /// </summary>
    [EnumMember(Value = "Warning")]
    Warning,

    /// <summary>
    /// Penalty.
    /// </summary>
    [EnumMember(Value = "Penalty")]
    Penalty,

    /// <summary>
    /// Expulsion.
    /// </summary>
    [EnumMember(Value = "Expulsion")]
    Expulsion,

    /// <summary>
    /// Disqualification.
    /// </summary>
    [EnumMember(Value = "Disqualification")]
    Disqualification
}
