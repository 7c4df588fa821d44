using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Point reason types.
/// </summary>
[DataContract]
public enum PointReason
{
    /// <summary>
    /// A rally.
    /// </summary>
    [EnumMember(Value = "Rally")]
    Rally,

    /// <summary>
    /// A sanction.
    /// </summary>
    [EnumMember(Value = "Sanction")]
    Sanction,

    /// <summary>
    /// A challenge.
    /// </summary>
    [EnumMember(Value = "Challenge")]
    Challenge,

    /// <summary>
    /// Change in a referee mind.
    /// </summary>
    [EnumMember(Value = "RefereeMindChange")]
    RefereeMindChange,

    /// <summary>
    /// Replay.
    /// </summary>
    [EnumMember(Value = "Replay")]
    Replay,

    /// <summary>
    /// Current adjudication is a protest.
    /// </summary>
    [EnumMember(Value = "Protest")]
    Protest
}
