/*
 * Wraps a recovery action in a container under the "recovery" member, which is marked required.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

public class RecoveryContainer : ActionContainer
{
    [DataMember(Name = "recovery", IsRequired = true)]
    public Recovery Recovery { get; set; }
}
