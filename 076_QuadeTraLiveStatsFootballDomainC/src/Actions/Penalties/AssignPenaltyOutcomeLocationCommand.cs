/*
 * Update command that sets the goal section a penalty went to, plus a finer location within that
 * section.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

[DataContract]
public class AssignPenaltyOutcomeLocationCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "section", IsRequired = true)]
    public ShotOutcomeZone Section { get; set; }
    
    /// <summary>
    /// Optional, unlike Section, so a section can be recorded without an exact spot.
    /// </summary>
    [DataMember(Name = "locationWithinSection")]
    public Location LocationWithinSection { get; set; }
}
