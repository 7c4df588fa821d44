using System.Runtime.Serialization;

# nullable enable

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Setup;

/// <summary>
/// Determines the gender of the player.
/// </summary>
[DataContract]        
public enum Gender
{
    /// <summary>
    /// The gender is unknown for the player.
    /// </summary>
    [EnumMember(Value = "UNKNOWN")]        
    Unknown = 0,
    
    /// <summary>
    /// The player is a male.
    /// </summary>
    [EnumMember(Value = "MALE")]        
    Male = 1,

    /// <summary>
    /// The player is a female.
    /// </summary>
    [EnumMember(Value = "FEMALE")]        
    Female = 2
}
