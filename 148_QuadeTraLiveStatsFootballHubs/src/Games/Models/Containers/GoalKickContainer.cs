/*
 * Wraps a goal kick action in a serialized container under the required "goalKick" member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class GoalKickContainer : ActionContainer
{
    [DataMember(Name = "goalKick", IsRequired = true)]
    public GoalKick GoalKick { get; set; }
}
