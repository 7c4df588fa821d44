/*
 * Serializable event recording that a coin toss was added, with its toss type, period and the
 * identifier of the action it follows, exposed through the game-action-added contract.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.CoinToss
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class CoinTossAddedEvent : AmericanFootballEvent, IGameActionAddedEvent
    {
        public CoinTossAddedEvent()
        {
            Period = new Period();
        }

        public CoinTossAddedEvent(Period period, Guid previousActionId, CoinTossType type)
        {
            PreviousActionId = previousActionId;
            Type = type;
            Period = period;
        }

        [DataMember(Name = "type")]
        public CoinTossType Type { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [DataMember(Name = "period")]
        public Period Period { get; set; }

        /// <summary>
        /// This explicit member maps the interface's AggregateId onto the inherited AggregateId,
        /// and FixtureId is met by an inherited public member.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
