/*
 * Update command that carries one required pitch location for a penalty.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

[DataContract]
public class AssignPenaltyPitchLocationCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "pitchLocation", IsRequired = true)]
    public Location PitchLocation { get; set; }
}
