/*
 * Removes an injured player, naming it by the same InjuryId Guid and InjuredPlayer fields that
 * InjuredPlayerAddedEvent uses.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Injury
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class InjuredPlayerRemovedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "injuryId")]
        public Guid InjuryId { get; set; }

        [DataMember(Name = "injuredPlayer")]
        public InjuredPlayer InjuredPlayer { get; set; }

        public InjuredPlayerRemovedEvent()
        {
            // Only InjuredPlayer gets a default instance; InjuryId stays Guid.Empty until set.
            InjuredPlayer = new InjuredPlayer();
        }

        public InjuredPlayerRemovedEvent(Guid injuryId, InjuredPlayer injuredPlayer)
        {
            InjuryId = injuryId;
            InjuredPlayer = injuredPlayer;
        }
    }
}
