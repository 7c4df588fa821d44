using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Team types.
/// </summary>
[DataContract]
public enum Team
{
    /// <summary>
    /// Home team.
    /// </summary>
    [EnumMember(Value = "Home")]
    Home,

    /// <summary>
    /// Away team.
    /// </summary>
    [EnumMember(Value = "Away")]
    Away
}
