/*
 * Wraps a free kick action in a serialized container under the required "freeKick" member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class FreeKickContainer : ActionContainer
{
    [DataMember(Name = "freeKick", IsRequired = true)]
    public FreeKick FreeKick { get; set; }
}
