/*
 * Choices a coin toss can yield, serialized as the camel-case strings in EnumMember rather than as
 * numbers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
[DataContract]
public enum CoinTossOption
{
    [EnumMember(Value = "serve")] Serve,
    
    [EnumMember(Value = "receive")] Receive,
    
    [EnumMember(Value = "leftSide")] LeftSide,
    
    [EnumMember(Value = "rightSide")] RightSide,
}
