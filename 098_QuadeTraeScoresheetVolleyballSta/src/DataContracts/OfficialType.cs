/*
 * Lists the roles an official can hold, each written on the wire as the upper-case string in its
 * EnumMember value, such as 1ST_REFEREE.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public enum OfficialType
    {
        /// <summary>
        /// FirstReferee is value zero, so a non-nullable OfficialType that was never set holds it.
        /// </summary>
        [EnumMember(Value = "1ST_REFEREE")]
        FirstReferee,
        [EnumMember(Value = "2ND_REFEREE")]
        SecondReferee,
        [EnumMember(Value = "SCORER")]
        Scorer,
        [EnumMember(Value = "ASSISTANT")]
        Assistant,
        [EnumMember(Value = "CHALLENGE")]
        Challenge,
        [EnumMember(Value = "1ST_LINE_JUDGE")]
        FirstLineJudge,
        [EnumMember(Value = "2ND_LINE_JUDGE")]
        SecondLineJudge,
        [EnumMember(Value = "3RD_LINE_JUDGE")]
        ThirdLineJudge,
        [EnumMember(Value = "4TH_LINE_JUDGE")]
        FourthLineJudge
    }
}
