using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Point replay outcomes.
/// </summary>
[DataContract]
public enum ReplayPointOutcome
{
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
