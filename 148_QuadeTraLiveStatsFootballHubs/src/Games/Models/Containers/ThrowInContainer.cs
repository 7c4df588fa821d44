/*
 * Wraps a throw-in action in a serialized container under the required "throwIn" member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class ThrowInContainer : ActionContainer
{
    [DataMember(Name = "throwIn", IsRequired = true)]
    public ThrowIn ThrowIn { get; set; }
}
