/*
 * Wraps a shot action in a serialized container under the required "shot" member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class ShotContainer : ActionContainer
{
    [DataMember(IsRequired = true, Name = "shot")]
    public Shot Shot { get; set; }
}
