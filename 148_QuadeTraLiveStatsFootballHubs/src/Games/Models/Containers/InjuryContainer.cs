/*
 * Wraps an injury action in a serialized container under the required "injury" member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class InjuryContainer : ActionContainer
{
    [DataMember(Name = "injury", IsRequired = true)]
    public Injury Injury { get; set; }
}
