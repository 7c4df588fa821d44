/*
 * Holds the state shared by in-game penalties and shoot-out kicks: team, taker, outcome, shot
 * placement, retake count, confirmation, score and VAR entry. RetakeKick and SetKickOutcome are
 * its two transitions. Both clear GoalConfirmed; RetakeKick always drops the goal-net placement,
 * and SetKickOutcome drops it only when it may no longer fit.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using static QuadeTra.LiveStats.Core.InNotInExtensions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public abstract class PenaltyKickBase : GameAction, IReviewable
    {
        private Player penaltyTaker;

        [DataMember(Name = "teamId", IsRequired = false)]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "penaltyTakerPlayerId")]
        public int? PenaltyTakerPlayerId { get; set; }

        /// <summary>
        /// Setting the taker also stores its Id, or null, in the serialized PenaltyTakerPlayerId.
        /// </summary>
        internal Player PenaltyTaker
        {
            get => penaltyTaker;
            set
            {
                penaltyTaker = value;
                PenaltyTakerPlayerId = value?.Id;
            }
        }

        [DataMember(Name = "outcome")]
        public PenaltyOutcome? Outcome { get; set; }

        [DataMember(Name = "shotOutcomeSection")]
        public ShotOutcomeZone? ShotOutcomeSection { get; set; }

        [DataMember(Name = "wasSaved")]
        public bool? WasSaved { get; set; }

        [DataMember(Name = "locationWithinSection")]
        public Location LocationWithinSection { get; set; }

        [DataMember(Name = "timesRetaken")]
        public int TimesRetaken { get; set; }

        [DataMember(Name = "goalConfirmed")]
        public bool GoalConfirmed { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(IsRequired = false, Name = "score")]
        public Score Score { get; set; }

        [DataMember(IsRequired = false, Name = "var")]
        public Var Var { get; set; }

        /// <summary>
        /// Lets subclasses build an empty kick, as the public parameterless constructor of
        /// PenaltyShootoutKick does.
        /// </summary>
        protected PenaltyKickBase()
        {
        }

        protected PenaltyKickBase(int id, GameTime gameTime, TeamId teamId, Score score) : base(id, gameTime)
        {
            TeamId = teamId;
            Score = score;
        }

        internal bool IsGoal => Outcome == PenaltyOutcome.Goal;

        /// <summary>
        /// Resets the kick to untaken but keeps team, taker, score and the retake count. A kick
        /// retaken twice reads TimesRetaken 2 with no outcome.
        /// </summary>
        public void RetakeKick()
        {
            TimesRetaken++;
            Outcome = null;
            WasSaved = null;
            GoalConfirmed = false;
            DropGoalNetLocation();
        }

        public void SetKickOutcome(PenaltyOutcome outcome)
        {
            // The placement is dropped only when one exists, the outcome actually changes, and the
            // old and new outcomes are not both Goal or ShotOn. Goal to ShotOn keeps the section;
            // Goal to an outcome outside that pair clears it.
            if (ShotOutcomeSection != null &&
                !(Outcome.In(PenaltyOutcome.Goal, PenaltyOutcome.ShotOn) && outcome.In(PenaltyOutcome.Goal, PenaltyOutcome.ShotOn)) &&
                (Outcome != outcome))
            {
                DropGoalNetLocation();
            }

            GoalConfirmed = false;
            Outcome = outcome;
            // ShotOn marks the kick as saved and Goal clears WasSaved; any other outcome leaves
            // WasSaved as it was.
            if (Outcome == PenaltyOutcome.ShotOn)
            {
                WasSaved = true;
            }
            else if (Outcome == PenaltyOutcome.Goal)
            {
                WasSaved = null;
            }
        }

        private void DropGoalNetLocation()
        {
            ShotOutcomeSection = null;
            LocationWithinSection = null;
        }
    }
}
