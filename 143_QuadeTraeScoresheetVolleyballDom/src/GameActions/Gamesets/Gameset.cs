/*
 * Tracks one set of a match as an event-sourced aggregate that moves through Initialized, Started,
 * Ended and Confirmed. Public methods check the current state, then publish an event; the private
 * handlers registered in the constructor apply each event to the properties. A set is created by
 * InitializeNewGameset, started once initialized, ended with a winner and reason, and confirmed
 * only after it has ended. Confirmation refers back to the action id recorded when the set ended.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.Domain.Properties;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets
{
    public class Gameset : VolleyballAggregateRoot
    {
        public int GamesetNumber { get; set; } = 0;
        public bool IsTiebreak { get; set; }
        public GamesetState State { get; set; }
        /// <summary>
        /// Id generated each time the set is ended; a later end with a different result replaces
        /// it.
        /// </summary>
        public Guid EndGamesetActionId { get; set; }
        public ReasonOfEnding ReasonOfEnding { get; set; }
        public TeamId Winner { get; set; }

        public Gameset(string fixtureId, Guid id) : base(fixtureId, id)
        {
            EventDispatcher.Register<GamesetInitializedEvent>(this, HandleEvent);
            EventDispatcher.Register<GamesetStartedEvent>(this, HandleEvent);
            EventDispatcher.Register<GamesetEndedEvent>(this, HandleEvent);
            EventDispatcher.Register<GamesetConfirmedEvent>(this, HandleEvent);
        }

        public static Gameset InitializeNewGameset(string fixtureId, int currentGameset, bool isTiebreak)
        {
            var gameset = new Gameset(fixtureId, Guid.NewGuid());
            gameset.PublishEvent(new GamesetInitializedEvent(currentGameset, isTiebreak));

            return gameset;
        }
        
        public void StartGameset()
        {
            // Starting is allowed only from Initialized, so a set that is already started, ended
            // or confirmed cannot be started again.
            if (State != GamesetState.Initialized||
                GamesetNumber < 0)
            {
                throw ErrorCodes.Exception(ErrorCodes.Gameset.GamesetNotInitialized,
                    Resources.Gameset_GamesetCantBeStarted);
            }

            PublishEvent(new GamesetStartedEvent(GamesetNumber, Guid.NewGuid()));
        }

        public void EndGameset(TeamId winner, ReasonOfEnding reason)
        {
            // Repeating an end with the same winner and reason on an ended set publishes nothing.
            // A different winner or reason, or a set already confirmed, publishes a new ended
            // event with a new action id, which moves the state back to Ended.
            if (winner == Winner&&
                ReasonOfEnding == reason&&
                State == GamesetState.Ended)
            {
                return;
            }

            PublishEvent(new GamesetEndedEvent(GamesetNumber, winner, Guid.NewGuid(), reason));
        }

        public void ConfirmGameset()
        {
            if (State != GamesetState.Ended)
            {
                throw ErrorCodes.Exception(ErrorCodes.Gameset.GamesetNotEnded, 
                    Resources.Gameset_GamesetCantBeConfirmed);
            }

            // The confirmation carries EndGamesetActionId, the id recorded by the latest ended
            // event.
            PublishEvent(new GamesetConfirmedEvent(GamesetNumber, EndGamesetActionId));           
        }

        private void HandleEvent(GamesetInitializedEvent @event)
        {
            GamesetNumber = @event.GamesetNumber;
            IsTiebreak = @event.IsTiebreak;
            State = GamesetState.Initialized;
        }

        private void HandleEvent(GamesetStartedEvent @event)
        {
            State = GamesetState.Started;
        }

        private void HandleEvent(GamesetEndedEvent @event)
        {
            State = GamesetState.Ended;
            EndGamesetActionId = @event.EndGamesetActionId;
            ReasonOfEnding = @event.Reason;
            Winner = @event.Winner;
        }

        private void HandleEvent(GamesetConfirmedEvent @event)
        {
            State = GamesetState.Confirmed;
        }
    }
}
