/*
 * Event carrying an updated ruleset for the game.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class RulesetUpdatedEvent : IceHockeyEvent
    {
        public RulesetUpdatedEvent()
        {
        }

        /// <summary>
        /// The reference is stored as given; null is accepted.
        /// </summary>
        public RulesetUpdatedEvent(Ruleset ruleset)
        {
            Ruleset = ruleset;
        }

        [DataMember(Name = "ruleset")] public Ruleset Ruleset { get; set; }
    }
}
