/*
 * Enums used when setting up a game: officials, staff, gender category, playing position, team
 * advantage and weather. Most members pair an explicit number with an EnumMember string, and
 * several serialized strings do not follow the member names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

[DataContract]
public enum OfficialType
{
    /// <summary>
    /// The serialized strings use ordinals and underscores, such as "1st_referee" for FirstReferee,
    /// so they cannot be produced by lowercasing the member names.
    /// </summary>
    [EnumMember(Value = "1st_referee")]
    FirstReferee = 0,
    [EnumMember(Value = "2nd_referee")]
    SecondReferee = 1,
    [EnumMember(Value = "scorer")]
    Scorer = 2,
    [EnumMember(Value = "assistant")]
    Assistant = 3,
    [EnumMember(Value = "challenge")]
    Challenge = 4,
    [EnumMember(Value = "1st_lineJudge")]
    FirstLineJudge = 5,
    [EnumMember(Value = "2nd_lineJudge")]
    SecondLineJudge = 6,
    [EnumMember(Value = "3rd_lineJudge")]
    ThirdLineJudge = 7,
    [EnumMember(Value = "4th_lineJudge")]
    FourthLineJudge = 8
}

[DataContract]
public enum StaffType
{
    [EnumMember(Value = "coach")]
    Coach = 0
}

[DataContract]
public enum Gender
{
    [EnumMember(Value = "male")]
    Male = 0,
    [EnumMember(Value = "female")]
    Female = 1,
    [EnumMember(Value = "mixed")]
    Mixed = 2
}

[DataContract]
public enum PlayingPosition
{
    [EnumMember(Value = "universal")]
    Universal = 0,
    [EnumMember(Value = "libero")]
    Libero = 1,
    [EnumMember(Value = "outsidehitter")]
    OutsideHitter = 2,
    [EnumMember(Value = "opposite")]
    Opposite = 3,
    [EnumMember(Value = "middleblocker")]
    MiddleBlocker = 4,
    [EnumMember(Value = "setter")]
    Setter = 5
}

/// <summary>
/// Away is listed first and takes 0, so a default value is Away.
/// </summary>
public enum TeamAdvantage
{
    [EnumMember(Value = "away")]
    Away = 0,
    [EnumMember(Value = "home")]
    Home = 1,
}

/// <summary>
/// Indoor appears here next to outdoor conditions.
/// </summary>
public enum WeatherDescription
{
    [EnumMember(Value = "sunny")]
    Sunny = 0,
    [EnumMember(Value = "rain")]
    Rain = 1,
    [EnumMember(Value = "snow")]
    Snow = 2,
    [EnumMember(Value = "cloudy")]
    Cloudy = 3,
    [EnumMember(Value = "fog")]
    Fog = 4,
    [EnumMember(Value = "indoor")]
    Indoor = 5,
}
