/*
 * Event recording that a period started. It sets State to Active and keeps the id of the related
 * game action.
 */
using System;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class PeriodStartedEvent : PeriodStateChangedEventBase
    {
        public PeriodStartedEvent() : base(PeriodState.Active) { }

        /// <summary>
        /// Chains to this(), so State is Active. Without an id, GameActionId stays Guid.Empty.
        /// </summary>
        public PeriodStartedEvent(Guid gameActionId) : this()
        {
            GameActionId = gameActionId;
        }

        [DataMember(Name = "gameActionId")]
        public Guid GameActionId { get; set; }
    }
}
