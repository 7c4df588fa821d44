/*
 * Models an in-game penalty on top of PenaltyKickBase, adding where and why it was given, the
 * foul's players, confirmation, the time it was taken, and links to the actions before and after
 * it. Each linked object keeps a private backing field in memory while only its Id is serialized.
 * Every setter updates the object and the id together, so assign the object whenever the link is
 * known.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class Penalty : PenaltyKickBase, IConfirmable, IContainerMasterAction, IEffect, ICause
    {
        private Player fouledPlayer;
        private GameAction causedByAction;
        private Player foulAgainstPlayer;
        private GameAction effectAction;

        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }

        [DataMember(Name = "reason")]
        public PenaltyReason? Reason { get; set; }

        [DataMember(Name = "foulCommitterPlayerId")]
        public int? FoulCommitterPlayerId { get; set; }

        [DataMember(Name = "foulAgainstPlayerId")]
        public int? FoulAgainstPlayerId { get; set; }

        /// <summary>
        /// Depends on the object reference rather than CausedByActionId, so an id set on its own
        /// leaves this false.
        /// </summary>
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

        internal Player FouledPlayer
        {
            get => fouledPlayer;
            set
            {
                fouledPlayer = value;
                // Setting FouledPlayer writes its Id into FoulCommitterPlayerId; a null player
                // clears that id.
                FoulCommitterPlayerId = value?.Id;
            }
        }

        internal Player FoulAgainstPlayer
        {
            get => foulAgainstPlayer;
            set
            {
                foulAgainstPlayer = value;
                FoulAgainstPlayerId = value?.Id;
            }
        }

        [DataMember(Name = "isConfirmed", IsRequired = false)]
        public bool IsConfirmed { get; set; }

        /// <summary>
        /// Separate from the GameTime passed to the constructor; nothing in this type sets it.
        /// </summary>
        [DataMember(Name = "takenGameTime")]
        public GameTime TakenGameTime { get; set; }

        /// <summary>
        /// True once EffectActionId has a value, whether it came from the EffectAction setter or
        /// from direct assignment.
        /// </summary>
        [DataMember(Name = "isGameKickedOffAfterPenaltyGoal")]
        public bool IsGameKickedOffAfterPenaltyGoal => EffectActionId != null;

        [DataMember(Name = "effectActionId", IsRequired = false)]
        public int? EffectActionId { get; set; }

        [IgnoreDataMember]
        public GameAction EffectAction
        {
            get => effectAction;
            set
            {
                effectAction = value;
                EffectActionId = effectAction?.Id;
            }
        }

        /// <summary>
        /// Team and score go to the base; taker, outcome and the foul fields stay unset until they
        /// are assigned.
        /// </summary>
        public Penalty(int id, GameTime gameTime, TeamId teamId, Score score)
            : base(id, gameTime, teamId, score)
        {
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new PenaltyContainer(this);
    }
}
