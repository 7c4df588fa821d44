/*
 * Wraps a goalkeeper change action in a serialized container under the required "goalKeeperChange"
 * member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class GoalKeeperChangeContainer : ActionContainer
{
    [DataMember(IsRequired = true, Name = "goalKeeperChange")]
    public GoalKeeperChange GoalKeeperChange { get; set; }
}
