/*
 * Lists the reasons a challenge can cite, each serialized as the camel-case string in its
 * EnumMember attribute rather than as a number.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum ChallengeReason
{
    /// <summary>
    /// Undefined is the first member, so it is the value 0 that an unset field of this type holds.
    /// </summary>
    [EnumMember(Value = "undefined")] Undefined,
    
    [EnumMember(Value = "blockTouch")] BlockTouch,
    
    [EnumMember(Value = "netTouch")] NetTouch,
    
    [EnumMember(Value = "serviceLineFault")] ServiceLineFault,
    
    [EnumMember(Value = "centerLineFault")] CenterLineFault,
    
    [EnumMember(Value = "attackLineFault")] AttackLineFault,
    
    [EnumMember(Value = "aerealInvasion")] AerealInvasion,
    
    [EnumMember(Value = "antenna")] Antenna,
    
    [EnumMember(Value = "ballInOut")] BallInOut,
    
    [EnumMember(Value = "fourHit")] FourHit,
    
    [EnumMember(Value = "floorTouch")] FloorTouch,
}
