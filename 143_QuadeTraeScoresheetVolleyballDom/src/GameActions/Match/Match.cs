/*
 * Holds a fixture's match lifecycle as an event-sourced aggregate whose GameState moves from
 * NotStarted to SetupCompleted, InProgress, Finished and Finalized. Each public method checks the
 * state and, where the step applies, publishes an event that a handler registered in the
 * constructor turns into the new state. Calls that do not apply to the current state return
 * without publishing, so command handlers can call them repeatedly.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;
using QuadeTra.LiveStats.Core;
using ActionType = QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.ActionType;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Match
{
    public class Match : SignoffGameActionAggregate, IStaticAggregate
    {
        public override ActionType ActionType => ActionType.EndMatch;

        public GameState GameState { get; set; }

        /// <summary>
        /// Id generated when the match ends; the confirmation event carries it so it refers to that
        /// end action.
        /// </summary>
        public Guid MatchEndId { get; set; }

        public Match(string fixtureId, Guid id) : base(fixtureId, id)
        {
            EventDispatcher.Register<SetupConfirmedEvent>(this, HandleEvent);
            EventDispatcher.Register<MatchStartedEvent>(this, HandleEvent);
            EventDispatcher.Register<MatchEndedEvent>(this, HandleEvent);
            EventDispatcher.Register<MatchConfirmedEvent>(this, HandleEvent);
        }

        /// <summary>
        /// Setup can be confirmed only while NotStarted; later calls do nothing.
        /// </summary>
        public void ConfirmGameSetup()
        {
            if (GameState == GameState.NotStarted)
            {
                PublishEvent(new SetupConfirmedEvent());
            }
        }

        /// <summary>
        /// Only InProgress is skipped, so calling this from any other state, such as
        /// SetupCompleted, publishes a new started event.
        /// </summary>
        public void StartMatch()
        {
            if (GameState == GameState.InProgress)
            {
                return;
            }

            PublishEvent(new MatchStartedEvent(Guid.NewGuid()));
        }

        /// <summary>
        /// Once the match is Finished or Finalized, further end requests are ignored, so the first
        /// end's winner and reason stand.
        /// </summary>
        public void EndMatch(int currentGameset, TeamId? winner, ReasonOfEnding reason)
        {
            if (GameState.In(GameState.Finished, GameState.Finalized))
            {
                return;
            }

            PublishEvent(new MatchEndedEvent(Guid.NewGuid(), currentGameset, winner, reason));
        }

        /// <summary>
        /// Only a finished match can be finalized; in any other state this does nothing.
        /// </summary>
        public void ConfirmMatch()
        {
            if (GameState == GameState.Finished)
            {
                PublishEvent(new MatchConfirmedEvent(MatchEndId));
            }
        }

        /// <summary>
        /// The match sheet is signed off by every role, so each signature type is accepted.
        /// </summary>
        protected override bool IsSignatureAllowed(SignatureType signatureType)
        {
            return true;
        }

        private void HandleEvent(SetupConfirmedEvent @event)
        {
            GameState = GameState.SetupCompleted;
        }

        private void HandleEvent(MatchStartedEvent @event)
        {
            GameState = GameState.InProgress;
        }

        private void HandleEvent(MatchEndedEvent @event)
        {
            MatchEndId = @event.MatchEndId;
            GameState = GameState.Finished;
        }

        private void HandleEvent(MatchConfirmedEvent @event)
        {
            GameState = GameState.Finalized;
        }
    }
}
