/*
 * Update command that sets the goal zone a shot went to, plus an optional finer location within
 * that zone.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

[DataContract]
public class AssignShotOutcomeLocationCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "zone", IsRequired = true)]
    public ShotOutcomeZone Zone { get; set; }
    
    /// <summary>
    /// Optional, unlike Zone, so a zone can be recorded without an exact spot.
    /// </summary>
    [DataMember(Name = "locationWithinZone")]
    public Location LocationWithinZone { get; set; }
}
