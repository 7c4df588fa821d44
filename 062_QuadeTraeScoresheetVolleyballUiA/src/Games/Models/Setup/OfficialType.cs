/*
 * Roles an official can hold in setup, each serialized as its camel-case EnumMember string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public enum OfficialType
{
    [EnumMember(Value = "firstReferee")]
    FirstReferee,

    [EnumMember(Value = "secondReferee")]
    SecondReferee,

    [EnumMember(Value = "scorer")]
    Scorer,

    [EnumMember(Value = "assistant")]
    Assistant,
    
    /// <summary>
    /// Challenge sits between the assistant and line judge roles, giving it the underlying value 4;
    /// inserting members shifts the numbers of those that follow.
    /// </summary>
    [EnumMember(Value = "challenge")]
    Challenge,

    [EnumMember(Value = "firstLineJudge")]
    FirstLineJudge,

    [EnumMember(Value = "secondLineJudge")]
    SecondLineJudge,

    [EnumMember(Value = "thirdLineJudge")]
    ThirdLineJudge,

    [EnumMember(Value = "fourthLineJudge")]
    FourthLineJudge
}
