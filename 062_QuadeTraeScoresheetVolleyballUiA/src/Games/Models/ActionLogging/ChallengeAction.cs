using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    /// <summary>
    /// an action that describes a captain agreeing or disagreeing with a well-defined action, to be entered immediately after the challenged action. 
    /// </summary>
    public class ChallengeAction : GameAction
    {
        /// <summary>
        /// A fixed discriminator that is written with every serialised challenge.
        /// </summary>
        public override ActionType Type => ActionType.Challenge;

        /// <summary>
        /// ID of the action being challenged.
        /// </summary>
        [DataMember(Name="challengedActionId")]
        public Guid ChallengedActionId { get; set; }

        /// <summary>
        /// The caller is the team losing the point for the action being challenged.
        /// </summary>
        [DataMember(Name="caller")]
        public ChallengeCaller? Caller { get; set; }

        /// <summary>
        /// Reason and the outcomes stay null until chosen. This separates "not yet chosen" from the
        /// enum's default member.
        /// </summary>
        [DataMember(Name="reason")]
        public ChallengeReason? Reason { get; set; }

        /// <summary>
        /// The outcome that the challenged action is emanated to.
        /// </summary>
        [DataMember(Name="outcome")]
        public ChallengeOutcome? Outcome { get; set; }
        
        [DataMember(Name="pointOutcome")]
        public ChallengePointOutcome? PointOutcome { get; set; }

        [DataMember(Name="isDisabled")]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Leaves caller, reason and outcomes null and ChallengedActionId empty until the workflow
        /// fills them.
        /// </summary>
        public ChallengeAction(Guid id, int gamesetNumber, DateTime time) 
            : base(id, gamesetNumber, time)
        {
        }
    }
}
