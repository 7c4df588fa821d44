/*
 * Adds an injured player keyed by a Guid InjuryId; InjuredPlayerRemovedEvent carries the same two
 * fields under the same wire names.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Injury
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class InjuredPlayerAddedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "injuryId")]
        public Guid InjuryId { get; set; }

        [DataMember(Name = "injuredPlayer")]
        public InjuredPlayer InjuredPlayer { get; set; }

        public InjuredPlayerAddedEvent()
        {
            // Only InjuredPlayer gets a default instance; InjuryId stays Guid.Empty until set.
            InjuredPlayer = new InjuredPlayer();
        }

        public InjuredPlayerAddedEvent(Guid injuryId, InjuredPlayer injuredPlayer)
        {
            InjuryId = injuryId;
            InjuredPlayer = injuredPlayer;
        }
    }
}
