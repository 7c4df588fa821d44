/*
 * Records an injury to a team's player, whether it happened off the pitch, and the action it led
 * to. The EffectAction setter copies the linked action's Id into EffectActionId, which is the only
 * part of the link that is serialized.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class Injury : GameAction, IContainerMasterAction, ICause
    {
        private GameAction effectAction;

        [DataMember(Name = "teamId", IsRequired = true)]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "isOffPitch")]
        public bool IsOffPitch { get; set; }

        [DataMember(Name = "playerId", IsRequired = false)]
        public int? PlayerId { get; set; }

        /// <summary>
        /// Serialized as causedGameActionId, not as effectActionId, the name Goal and Penalty use.
        /// </summary>
        [DataMember(Name = "causedGameActionId", IsRequired = false)]
        public int? EffectActionId { get; set; }

        [IgnoreDataMember]
        public GameAction EffectAction
        {
            get => this.effectAction;
            set
            {
                effectAction = value;
                EffectActionId = effectAction?.Id;
            }
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new InjuryContainer(this);
    }
}
