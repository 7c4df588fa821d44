/*
 * Wraps the teams array; the property has a different name because a member cannot share its
 * enclosing type's name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public class Teams
{
    [DataMember(Name="teams")]
    public Team[] TeamsCollection { get; set; }
}
