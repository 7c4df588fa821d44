using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Point types.
/// </summary>
[DataContract]
public enum PointType
{
    /// <summary>
    /// Point due to block.
    /// </summary>
    [EnumMember(Value = "Block")]
    Block,

    /// <summary>
    /// Point due to kill.
    /// </summary>
    [EnumMember(Value = "Kill")]
    Kill,

    /// <summary>
    /// Point due to ball out.
    /// </summary>
    [EnumMember(Value = "Out")]
    Out,

    /// <summary>
    /// Point due to block out.
    /// </summary>
    [EnumMember(Value = "BlockOut")]
    BlockOut,

    /// <summary>
    /// Point due to ace by serving team.
    /// </summary>
    [EnumMember(Value = "Ace")]
    Ace,

    /// <summary>
    /// Point due to an error.
    /// </summary>
    [EnumMember(Value = "Error")]
    Error,

    /// <summary>
    /// Point due to a service fault.
    /// </summary>
    [EnumMember(Value = "ServeError")]
    ServeError,

    /// <summary>
    /// Point awarded as penalty to the other team.
    /// </summary>
    [EnumMember(Value = "Penalty")]
    Penalty
}
