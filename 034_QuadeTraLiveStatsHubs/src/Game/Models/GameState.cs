/*
 * Serializable game states, each written as a camelCase string such as "notStarted" or
 * "endedEarly" rather than its member name; NotStarted is the default value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Game.Models;

[DataContract]
public enum GameState
{
    [EnumMember(Value = "notStarted")]
    NotStarted,

    [EnumMember(Value = "setupCompleted")]
    SetupCompleted,
    
    [EnumMember(Value = "inProgress")]
    InProgress,
    
    [EnumMember(Value = "finished")]
    Finished,
    
    [EnumMember(Value = "completed")]
    Completed,
    
    [EnumMember(Value = "abandoned")]
    Abandoned,
    
    [EnumMember(Value = "endedEarly")]
    EndedEarly
}
