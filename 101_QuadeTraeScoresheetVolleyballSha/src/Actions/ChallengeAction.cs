/*
 * Records one challenge in the action log: the Guid of the disputed action, who called it, the
 * reason and outcomes, and the confirmation, disable and duration values that its three interfaces
 * cover.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions
{
    
    public class ChallengeAction : GameAction, IConfirmableGameAction, IDurationGameAction, IDisableableAction
    {
        /// <summary>
        /// Only the id, time, set number, challenged action and optional caller are set here;
        /// Reason and both outcomes stay null, IsConfirmed stays false and Duration stays zero
        /// until they are assigned later.
        /// </summary>
        public ChallengeAction(Guid id, DateTime time, int gamesetNumber, Guid challengedActionId, ChallengeCaller? caller = default) 
            : base(id, time, gamesetNumber)
        {
            ChallengedActionId = challengedActionId;
            Caller = caller;
        }

        public override ActionType Type => ActionType.Challenge;

        public Guid ChallengedActionId { get; set; }

        public ChallengeCaller? Caller { get; set; }
        
        public ChallengeReason? Reason { get; set; }
        
        public ChallengeOutcome? Outcome { get; set; }
        
        public ChallengePointOutcome? PointOutcome { get; set; }

        public bool IsConfirmed { get; set; }
        
        public Guid? DisabledByActionId { get; set; }
        
        public TimeSpan Duration { get; set; }
    }
}
