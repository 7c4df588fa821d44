using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Challenge requestor.
/// </summary>
[DataContract]
public enum ChallengeRequestor
{
    /// <summary>
    /// Challenge requested by referee.
    /// </summary>
    [EnumMember(Value = "Referee")]
    Referee,

    /// <summary>
    /// Challenge requested by home team.
    /// </summary>
    [EnumMember(Value = "Home")]
    Home,

    /// <summary>
    /// Challenge requested by away team.
    /// </summary>
    [EnumMember(Value = "Away")]
    Away
}
