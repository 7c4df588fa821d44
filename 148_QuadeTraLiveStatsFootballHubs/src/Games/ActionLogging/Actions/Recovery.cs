/*
 * Records a player's recovery from an earlier injury and links to the action that caused it.
 * Assigning Injury copies that injury's id, team and player into the serialized fields. Assigning
 * CausedByAction copies its Id into CausedByActionId.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class Recovery : GameAction, IContainerMasterAction, IEffect
    {
        private Injury injury;
        private GameAction causedByAction;

        [DataMember(Name = "injuryId")]
        public int InjuryId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playerId")]
        public int PlayerId { get; set; }

        [DataMember(Name = "isCausedByAction")]
        public bool IsCausedByAction => CausedByAction != null;

        [DataMember(Name = "causedByActionId", IsRequired = false)]
        public int? CausedByActionId { get; set; }

        [IgnoreDataMember]
        public GameAction CausedByAction
        {
            get => causedByAction;
            set
            {
                causedByAction = value;
                CausedByActionId = causedByAction?.Id;
            }
        }

        internal Injury Injury
        {
            get => injury;
            set
            {
                // The injury must not be null, because its members are read directly. A missing
                // injury id or player id is stored as 0 through GetValueOrDefault: an injury with
                // PlayerId null gives PlayerId 0.
                injury = value;
                InjuryId = injury.Id.GetValueOrDefault();
                TeamId = injury.TeamId;
                PlayerId = injury.PlayerId.GetValueOrDefault();
            }
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new RecoveryContainer(this);
    }
}
