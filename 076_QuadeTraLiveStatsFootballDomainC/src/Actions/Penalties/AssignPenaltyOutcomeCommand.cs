/*
 * Update command that sets a penalty outcome together with the game time of the kick. Both values
 * are required, so neither can be sent alone.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

[DataContract]
public class AssignPenaltyOutcomeCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "outcome", IsRequired = true)]
    public PenaltyOutcome Outcome { get; set; }

    /// <summary>
    /// Non-nullable TimeSpan; its counterpart on PenaltyAction is also required.
    /// </summary>
    [DataMember(Name = "takenGameTime", IsRequired = true)]
    public TimeSpan TakenGameTime { get; set; }
}
