/*
 * Models a logged goal as a serializable game action: the credited team, scorer, assists, goal-net
 * placement, score and VAR entry, plus links to the action that caused it and the action that
 * followed it. TeamId is fixed at construction, while scorer and assists change through the
 * internal Update methods. Own-goal status and the kick-off flag are not stored; both are derived
 * from other members each time they are read.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class Goal : GameAction, IContainerMasterAction, IConfirmable, IReviewable, IEffect, ICause
    {
        /// <summary>
        /// Backing field for EffectAction; it stays in memory, and only its Id is mirrored into the
        /// serialized EffectActionId.
        /// </summary>
        private GameAction effectAction;

        [DataMember(Name = "teamId", IsRequired = false)]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "scorerTeamId", IsRequired = false)]
        public TeamId? ScorerTeamId { get; set; }

        [DataMember(Name = "scorerPlayerId")]
        public int? ScorerPlayerId { get; set; }

        [DataMember(Name = "isOwnGoal", IsRequired = false)]
        public bool? IsOwnGoal => CalculateIsOwnGoal();

        [DataMember(Name = "isConfirmed", IsRequired = false)]
        public bool IsConfirmed { get; set; }

        [DataMember(Name = "scoringBodyPart")]
        public GoalScoringBodyPart? ScoringBodyPart { get; set; }

        [DataMember(Name = "goalNetSection")]
        public GoalNetSection? GoalNetSection { get; set; }

        [DataMember(Name = "locationWithinGoalNetSection")]
        public Location LocationWithinGoalNetSection { get; set; }

        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }

        [DataMember(Name = "assistsTeamId")]
        public TeamId? AssistsTeamId { get; set; }

        [DataMember(Name = "assistPlayerId")]
        public int? AssistPlayerId { get; set; }

        [DataMember(Name = "secondAssistPlayerId")]
        public int? SecondAssistPlayerId { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(IsRequired = false, Name = "score")]
        public Score Score { get; internal set; }

        [DataMember(IsRequired = false, Name = "isGameKickedOffAfterGoal")]
        public bool IsGameKickedOffAfterGoal => EffectActionId != null;

        [DataMember(IsRequired = false, Name = "var")]
        public Var Var { get; set; }

        [DataMember(Name = "isCausedByAction")]
        public bool IsCausedByAction => CausedByAction != null;

        /// <summary>
        /// Not serialized and has no id member; only IsCausedByAction reaches the output, and it
        /// reads this reference.
        /// </summary>
        [IgnoreDataMember]
        public GameAction CausedByAction { get; set; }

        [DataMember(Name = "effectActionId", IsRequired = false)]
        public int? EffectActionId { get; set; }

        [IgnoreDataMember]
        public GameAction EffectAction
        {
            get => effectAction;
            set
            {
                // Assigning null also clears EffectActionId, which turns IsGameKickedOffAfterGoal
                // back to false.
                effectAction = value;
                EffectActionId = effectAction?.Id;
            }
        }

        public Goal(int id, GameTime gameTime, TeamId teamId) : base(id, gameTime)
        {
            TeamId = teamId;
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new GoalContainer(this);

        internal void UpdateAssist(TeamId? teamId, int? playerId)
        {
            AssistsTeamId = teamId;
            AssistPlayerId = playerId;
        }

        internal void UpdateSecondAssist(int? playerId)
        {
            SecondAssistPlayerId = playerId;
        }

        internal void UpdateScorer(TeamId? scorerTeamId, int? scorerPlayerId)
        {
            ScorerTeamId = scorerTeamId;
            ScorerPlayerId = scorerPlayerId;
        }

        private bool? CalculateIsOwnGoal()
        {
            // An unknown scorer team, or no credited team, gives null rather than false. Otherwise
            // a scorer team that differs from the credited team counts as an own goal: TeamId A
            // with ScorerTeamId B yields true, and A with A yields false.
            if (ScorerTeamId == null || TeamId == TeamId.None)
            {
                return null;
            }
            var isOwnGoal = TeamId != ScorerTeamId;
            return isOwnGoal;
        }
    }
}
