using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Challenge point outcomes.
/// </summary>
[DataContract]
public enum ChallengePointOutcome
{
    /// <summary>
    /// Reverse decision.
    /// </summary>
    [EnumMember(Value = "ReverseDecision")]
    ReverseDecision,

    /// <summary>
    /// Resume the rally.
    /// </summary>
    [EnumMember(Value = "Resume")]
    Resume,

    /// <summary>
    /// Replay the rally.
    /// </summary>
    [EnumMember(Value = "ReplayRally")]
    ReplayRally,

    /// <summary>
    /// Point for home team.
    /// </summary>
    [EnumMember(Value = "PointHome")]
    PointHome,

    /// <summary>
    /// Point for away team.
    /// </summary>
    [EnumMember(Value = "PointAway")]
    PointAway
}
