/*
 * Result of a challenge review, with fixed numbers 0 to 2 and camelCase wire values.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum ChallengeOutcome
{
    [EnumMember(Value = "successful")]
    Successful = 0,
    
    [EnumMember(Value = "unsuccessful")]
    Unsuccessful = 1,
    
    [EnumMember(Value = "pictureUnavailable")]
    PictureUnavailable = 2
}
