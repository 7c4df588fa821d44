/*
 * Records a change to a shot's outcome, with an optional id for the blocking player.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShotOutcomeSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "outcome")]
        public ShotOutcome Outcome { get; set; }

        [DataMember(Name = "blockingPlayerId")]
        public Guid? BlockingPlayerId { get; set; }

        [ExcludeFromCodeCoverage]
        public ShotOutcomeSetEvent()
        {
        }

        /// <summary>
        /// Only Outcome is set here, so BlockingPlayerId stays null unless a caller assigns it
        /// through the setter afterwards.
        /// </summary>
        public ShotOutcomeSetEvent(ShotOutcome outcome)
        {
            Outcome = outcome;
        }
    }
}
