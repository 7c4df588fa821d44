/*
 * Update command that carries a single pitch location for a shot.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

[DataContract]
public class AssignShotPitchLocationCommand : UpdateGameActionCommandBase
{
    /// <summary>
    /// Optional here, although ShotAction marks pitchLocation as required.
    /// </summary>
    [DataMember(Name = "location")]
    public Location Location { get; set; }
}
