using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Point outcomes.
/// </summary>
[DataContract]
public enum PointOutcome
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
    ReplayRally
}
