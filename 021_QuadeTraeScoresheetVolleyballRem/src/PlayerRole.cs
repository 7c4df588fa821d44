using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Player role types.
/// </summary>
[DataContract]
public enum PlayerRole
{
    /// <summary>
    /// Team captain.
    /// </summary>
    [EnumMember(Value = "Captain")]
    Captain,

    /// <summary>
    /// Libero.
    /// </summary>
    [EnumMember(Value = "Libero")]
    Libero,
}
