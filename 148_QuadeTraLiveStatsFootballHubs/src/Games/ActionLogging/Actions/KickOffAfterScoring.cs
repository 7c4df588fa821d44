/*
 * Records the kick-off that restarts play after a score for the team given at construction, and
 * links back to the action that caused it. Assigning CausedByAction copies its Id into the
 * serialized CausedByActionId.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class KickOffAfterScoring : GameAction, IContainerMasterAction, IEffect
    {
        private GameAction causedByAction;

        [DataMember(Name = "teamId", IsRequired = true)]
        public TeamId TeamId { get; set; }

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
                // Assigning null clears the id as well.
                CausedByActionId = causedByAction?.Id;
            }
        }

        public KickOffAfterScoring(int id, GameTime gameTime, TeamId teamId) : base(id, gameTime)
        {
            TeamId = teamId;
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new KickOffAfterScoringContainer(this);
    }
}
