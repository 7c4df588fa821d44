/*
 * Injury time action payload that adds a required duration and the phase it belongs to on top of
 * GameAction's team and game time; InsertInjuryTimeCommand uses it as its TAction.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Clocks
{
    [DataContract]
    public class InjuryTimeAction : GameAction
    {
        [DataMember(IsRequired = true, Name = "injuryTime")]
        public TimeSpan InjuryTime { get; set; }

        [DataMember(IsRequired = true, Name = "phase")]
        public Phase Phase { get; set; }
    }
}
