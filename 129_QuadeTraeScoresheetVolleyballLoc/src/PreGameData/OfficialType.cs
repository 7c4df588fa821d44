/*
 * Roles an official can hold, serialized through EnumMember strings such as "1st_referee" and
 * "3rd_lineJudge", while the C# names spell the ordinals out as words.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public enum OfficialType
    {
        [EnumMember(Value = "1st_referee")]
        FirstReferee,

        [EnumMember(Value = "2nd_referee")]
        SecondReferee,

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

        /// <summary>
        /// C# allows the trailing comma after the last member, and it changes nothing.
        /// </summary>
        [EnumMember(Value = "4th_lineJudge")]
        FourthLineJudge,
    }
}
