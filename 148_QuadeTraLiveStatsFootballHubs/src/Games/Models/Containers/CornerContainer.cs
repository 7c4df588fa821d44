/*
 * Wraps a corner action in a serialized container under the required "corner" member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class CornerContainer : ActionContainer
{
    [DataMember(Name = "corner", IsRequired = true)]
    public Corner Corner { get; set; }
}
