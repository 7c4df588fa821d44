using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Coin toss choice types.
/// </summary>
[DataContract]
public enum CoinTossChoice
{
    /// <summary>
    /// Perform the service.
    /// </summary>
    [EnumMember(Value = "Serve")]
    Serve,

    /// <summary>
    /// Receive the service.
    /// </summary>
    [EnumMember(Value = "Receive")]
    Receive,

    /// <summary>
    /// Start on the left side of the field.
    /// </summary>
    [EnumMember(Value = "LeftSide")]
    LeftSide,

    /// <summary>
    /// Start on the right side of the field.
    /// </summary>
    [EnumMember(Value = "RightSide")]
    RightSide
}
