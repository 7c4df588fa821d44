/*
 * Wraps a substitution action in a serialized container under the required "substitution" member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class SubstitutionContainer : ActionContainer
{
    [DataMember(IsRequired = true, Name = "substitution")]
    public Substitution Substitution { get; set; }
}
