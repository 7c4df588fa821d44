/*
 * Identifies who signs the scoresheet: the two captains, the referees and the scorers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;

[DataContract]
public enum SignatureType
{
    [EnumMember(Value = "teamOneCaptain")]
    TeamOneCaptain = 0,
    [EnumMember(Value = "teamTwoCaptain")]
    TeamTwoCaptain = 1,
    [EnumMember(Value = "referee")]
    Referee = 2,
    [EnumMember(Value = "secondReferee")]
    SecondReferee = 3,
    [EnumMember(Value = "scorer")]
    Scorer = 4,
    [EnumMember(Value = "secondScorer")]
    SecondScorer = 5
}
