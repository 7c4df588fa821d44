using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Libero designation or redesignation type.
/// </summary>
[DataContract]
public enum LiberoType
{
    /// <summary>
    /// Last libero unable to play.
    /// </summary>
    [EnumMember(Value = "UnableToPlay")]
    UnableToPlay,

    /// <summary>
    /// Re-designation.
    /// </summary>
    [EnumMember(Value = "ReDesignate")]
    ReDesignate
}
