using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Player court position.
/// </summary>
[DataContract]
public enum PlayerCourtPosition
{
    /// <summary>
    /// Player court position - Zone1.
    /// </summary>
    [EnumMember(Value = "Zone1")]
    Zone1,

    /// <summary>
    /// Player court position - Zone2.
    /// </summary>
    [EnumMember(Value = "Zone2")]
    Zone2,

    /// <summary>
    /// Player court position - Zone3.
    /// </summary>
    [EnumMember(Value = "Zone3")]
    Zone3,

    /// <summary>
    /// Player court position - Zone4.
    /// </summary>
    [EnumMember(Value = "Zone4")]
    Zone4,

    /// <summary>
    /// Player court position - Zone5.
    /// </summary>
    [EnumMember(Value = "Zone5")]
    Zone5,

    /// <summary>
    /// Player court position - Zone6.
    /// </summary>
    [EnumMember(Value = "Zone6")]
    Zone6
}
