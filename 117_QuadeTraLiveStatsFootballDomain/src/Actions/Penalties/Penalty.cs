/*
 * Records a penalty awarded to one team, with the fouling and fouled players, the taker, the
 * reason, the result and the taken time. It also links to a VAR review and to cause and effect
 * actions. The team is kept in a field so SetTeam can reassign the penalty after creation.
 * SetPenaltyOutcome writes the outcome onto the result object and stamps the taken time in one
 * call.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Domain.State;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.Penalties
{
    internal class Penalty : GameActionWithLocation,
                             IConfirmable, IReviewable, IContainsPlayer, IEffect, ICause
    {
        private Team penaltyAwardedForTeam;
        public override Team Team => penaltyAwardedForTeam;

        public PenaltyReason? Reason { get; set; }

        public int? FoulCommittedByPlayerId { get; set; }

        public int? FoulAgainstPlayerId { get; set; }

        public int? PenaltyTakenByPlayerId { get; set; }

        /// <summary>
        /// Get-only and created in the constructor, so the result object is never replaced. It is
        /// only changed through SetPenaltyOutcome and SetPenaltyRetake.
        /// </summary>
        public PenaltyResult Result { get; }
        public VarAction Var { get; set; }
        public bool IsConfirmed { get; set; }
        public GameTime TakenGameTime { get; set; }

        public Penalty(int id, GameTime gameTime, Team team) : base(id, gameTime)
        {
            penaltyAwardedForTeam = team;
            Result = new PenaltyResult();
        }

        public void SetTeam(Team team)
        {
            penaltyAwardedForTeam = team;
        }

        public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
        {
            return CreateDeleteEvent<PenaltyDeletedEvent>(fixtureId, deletedTimeUtc);
        }

        public bool ContainsPlayer(TeamId teamId, int playerId)
        {
            // The taker is matched against the awarded team and the fouler against the opponent.
            // For example, in a penalty awarded to home, (home, 9) matches taker 9 and (away, 4)
            // matches fouler 4. FoulAgainstPlayerId is never checked.
            if (Team.Id == teamId && PenaltyTakenByPlayerId == playerId) return true;
            if (Team.Id.Opponent() == teamId && FoulCommittedByPlayerId == playerId) return true;

            return false;
        }

        public void SetPenaltyOutcome(PenaltyOutcome newOutcome, GameTime takenTime)
        {
            Result.SetOutcome(newOutcome);
            TakenGameTime = takenTime;
        }

        public void SetPenaltyRetake()
        {
            Result.SetRetake();
        }

        /// <summary>
        /// IsEffected is true when a cause is linked. IsCause, below, is true when an effect is
        /// linked.
        /// </summary>
        public bool IsEffected => CausedAction != null;

        public bool IsCause => EffectedAction != null;

        public IEffect EffectedAction { get; set; }

        public ICause CausedAction { get; set; }
    }
}
