/*
 * V2 official roles, matching V1 in names, order and stored strings, so both versions read and
 * write the same role values.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

[DataContract]
public enum OfficialType
{
    /// <summary>
    /// Declaration order sets the numbers: FirstReferee is 0, so an unset role reads as
    /// FirstReferee.
    /// </summary>
    [EnumMember(Value = "1st_referee")]
    FirstReferee,

    [EnumMember(Value = "2nd_referee")]
    SecondReferee,

    /// <summary>
    /// Score keeper or First Scorer
    /// </summary>
    [EnumMember(Value = "scorer")]
    Scorer,

    [EnumMember(Value = "assistant")]
    Assistant,

    [EnumMember(Value = "challenge")]
    Challenge,

    [EnumMember(Value = "1st_lineJudge")]
    FirstLineJudge,

    [EnumMember(Value = "2nd_lineJudge")]
    SecondLineJudge,

    [EnumMember(Value = "3rd_lineJudge")]
    ThirdLineJudge,

    [EnumMember(Value = "4th_lineJudge")]
    FourthLineJudge
}
