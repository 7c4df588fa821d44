/*
 * Wraps a goal action together with an optional score. The goal member is required and the score
 * may be absent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class GoalContainer : ActionContainer
{
    [DataMember(IsRequired = true, Name = "goal")]
    public Goal Goal { get; set; }

    [DataMember(IsRequired = false, Name = "score")]
    public Score Score { get; set; }
}
