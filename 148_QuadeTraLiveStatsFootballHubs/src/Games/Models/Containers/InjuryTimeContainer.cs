/*
 * Wraps an injury time action in a serialized container under the required "injuryTime" member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class InjuryTimeContainer : ActionContainer
{
    [DataMember(IsRequired = true, Name = "injuryTime")]
    public InjuryTime InjuryTime { get; set; }
}
