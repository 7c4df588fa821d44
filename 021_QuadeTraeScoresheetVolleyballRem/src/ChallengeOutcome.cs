using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Challenge outcome types.
/// </summary>
[DataContract]
public enum ChallengeOutcome
{
    /// <summary>
    /// Successful challenge.
    /// </summary>
    [EnumMember(Value = "Successful")]
    Successful,

    /// <summary>
    /// Unsuccessful challenge.
    /// </summary>
    [EnumMember(Value = "Unsuccessful")]
    Unsuccessful,

    /// <summary>
    /// Video not available.
    /// </summary>
    [EnumMember(Value = "PictureUnavailable")]
    PictureUnavailable
}
