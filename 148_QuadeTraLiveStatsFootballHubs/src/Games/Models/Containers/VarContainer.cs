/*
 * Wraps a VAR action in a serialized container under the required "var" member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class VarContainer : ActionContainer
{
    [DataMember(Name = "var", IsRequired = true)]
    public Var Var { get; set; }
}
