/*
 * Lists the ids of game actions to move, plus a target id and a RelativeOrder that places them
 * relative to that target.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Movement;

[DataContract]
public class MoveGameActionsCommand : FootballCommandBase
{
    /// <summary>
    /// Only presence is required, so an empty array still deserializes.
    /// </summary>
    [DataMember(Name = "gameActionIdsToMove", IsRequired = true)]
    public int[] GameActionIdsToMove { get; set; }
    
    /// <summary>
    /// Optional, so input without it yields target id 0.
    /// </summary>
    [DataMember(Name = "targetId")]
    public int TargetId { get; set; }
    
    [DataMember(Name = "direction")]
    public RelativeOrder Direction { get; set; }
}
